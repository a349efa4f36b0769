/*
 * Serializable data contract holding one declared locomotive dispatch type, which starts as
 * DispatchLocomotiveEnum.Default until a caller or the serializer sets it.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class ConsLocomotiveSharp
    {
        [DataMember]
        public DispatchLocomotiveEnum DeclaredType
        {
            get
            {
                return _declaredType;
            }
            set
            {
                _declaredType = value;
            }
        }

        private DispatchLocomotiveEnum _declaredType = DispatchLocomotiveEnum.Default;
    }
}

/*
 * Data contract carrying a single integer country Code, zero by default, with no validation.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class CountrySharp
    {
        private int _code;
        [DataMember]
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}

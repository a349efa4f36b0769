using System;
using System.Runtime.Serialization;

namespace FenviTo
{
    /// <summary>
    /// Описывает параметры перевозки груза в общем смысле
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class DispatchSharp
    {
        /// <summary>
        /// Тип перевозки, с доступних, на які вона відноситья
        /// </summary>
        public abstract DispatchTypeIdEnum DispatchTypeId { get; }
        /// <summary>
        /// Groups the concrete types: container dispatches report Containerload and wagon
        /// dispatches report Wagonload.
        /// </summary>
        public abstract DispatchBaseTypeEnum DispatchBaseType { get; }
        /// <summary>
        /// Назва перевозки
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// Описание условий перевозки
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Subclass hook that forces the parameter values its dispatch type requires. It runs after
        /// every assignment of the parameters, including from the constructors.
        /// </summary>
        internal abstract void FixDispatchParametersProperty();

        /// <summary>
        /// Параметры перевозки
        /// какие виды вагонов, терминал поставки, скорость перевозки и пр.
        /// </summary>
        [DataMember]
        public DispatchParametersSharp DispatchParameters
        {
            get { return _dispatchParams; }
            // The fix-up runs after the assignment so that it acts on the new object. A null value
            // throws in the wagon overrides, because they dereference it.
            set
            {
                _dispatchParams = value;
                FixDispatchParametersProperty();
            }
        }

        /// <summary>
        /// Default instance, kept whenever a constructor receives null.
        /// </summary>
        protected DispatchParametersSharp _dispatchParams = new DispatchParametersSharp();
        
        /// <summary>
        /// создать клиентские параметры перевозки
        /// в дальнейшем получить из нее 
        /// инициализированные внутренние параметры перевозки
        /// </summary>
        protected DispatchSharp()
        {
        }
    }
}

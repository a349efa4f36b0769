using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace TMCalcExtended
{
    /// <summary>
    /// Базовая коробочка
    /// </summary>
    [DataContract]
    internal class BoxBaseLight
    {
        /// <summary>
        /// Вид подвижного состава        
        /// </summary>
        [DataMember]
        private RsTypeLight _rsType = null;
        /// <summary>
        /// Железная дорога, приписки вагона
        /// </summary>
        [DataMember]
        private KeyValuePair<string, int> _regRwAdmin = new KeyValuePair<string, int>();
        /// <summary>
        /// Собственность состава
        /// </summary>
        [DataMember]
        private KeyValuePair<string, int> _ownership = new KeyValuePair<string, int>();
        /// <summary>
        /// Фактическая грузоподъемность, т
        /// </summary>
        [DataMember]
        private float _realFreightCapacity = 0;
        /// <summary>
        /// Номер состава
        /// </summary>
        [DataMember]
        private string _number;
        /// <summary>
        /// Длина состава
        /// </summary>
        [DataMember]
        private int _length = 0;
        /// <summary>
        /// Статическая масса состава
        /// </summary>
        [DataMember]
        private float _tareWeight = 0;
        /// <summary>
        /// Владелец состава
        /// </summary>
        [DataMember]
        private KeyValuePair<string, int> _owner = new KeyValuePair<string, int>();
        /// <summary>
        /// Список грузов состава
        /// </summary>
        [DataMember]
        private List<CargoLight> _cargoes = new List<CargoLight>();


        /// <summary>
        /// Вид подвижного состава
        /// </summary>
        public RsTypeLight RsType
        {
            get { return _rsType; }
            set
            {
                _rsType = value;
            }
        }
        /// <summary>
        /// Железная дорога, приписки вагона
        /// </summary>
        public KeyValuePair<string, int> RegRwAdmin
        {
            get { return _regRwAdmin; }
            set
            {
                _regRwAdmin = value;
            }
        }
        /// <summary>
        /// Собственность состава
        /// </summary>
        public KeyValuePair<string, int> Ownership
        {
            get { return _ownership; }
            set
            {
                _ownership = value;
            }
        }
        /// <summary>
        /// Фактическая грузоподъемность, т
        /// </summary>
        public float RealFreightCapacity
        {
            get { return _realFreightCapacity; }
            set
            {
                _realFreightCapacity = value;
            }
        }
        /// <summary>
        /// Номер состава
        /// </summary>
        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
            }
        }
        /// <summary>
        /// Длина состава
        /// </summary>
        public int Length
        {
            get { return _length; }
            set
            {
                _length = value;
            }
        }
        /// <summary>
        /// Статическая масса состава
        /// </summary>
        public float TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value;
            }
        }
        /// <summary>
        /// Владелец состава
        /// </summary>
        public KeyValuePair<string, int> Owner
        {
            get { return _owner; }
            set
            {
                _owner = value;
            }
        }
        /// <summary>
        /// Список грузов состава
        /// </summary>
        public List<CargoLight> Cargoes
        {
            // The list is returned and replaced by reference, so edits through the returned list
            // change this box's cargoes, and the setter accepts null.
            get { return _cargoes; }
            set
            {
                _cargoes = value;
            }
        }


        /// <summary>
        /// Получить вес груза
        /// </summary>
        /// <returns></returns>
        public float GetCargoTotalWeight()
        {
            float cargoWeight = 0;
            // DataContractSerializer does not run field initializers, so Cargoes can be null after
            // deserialization as well as after a null assignment. Both cases give 0, as does an
            // empty list. Only cargo weights are summed, not TareWeight: cargoes of 20.5 and 30
            // give 50.5. A null item in the list would throw inside the lambda.
            if (Cargoes != null)
                cargoWeight = Cargoes.Sum(p => p.RealWeight);
            return cargoWeight;
        }

        public override string ToString()
        {
            // RsType is null until set, so the display text falls back to an empty string instead
            // of throwing.
            if (_rsType == null)
                return string.Empty;

            return _rsType.Name;
        }
    }
}

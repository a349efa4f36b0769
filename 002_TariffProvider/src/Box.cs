/*
 * Describes one wagon in a tariff request as serializable data: its rolling-stock type,
 * registering railway administration, ownership, real freight capacity, number, length, tare
 * weight, owner and the list of Cargo items it carries. Each DataMember property is backed by a
 * plain field with no checks. GetCargoTotalWeight is the only computed member, and it reads
 * RealWeight from each Cargo in the list.
 */
namespace LordaLia.Tariff.TariffProviderContracts
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Поле действия вагона
    /// </summary>
    [DataContract]
    public class BoxBase
    {
        /// <summary>
        /// Starts as an empty list for boxes built in code. DataContractSerializer runs no
        /// constructors or field initializers, so a deserialized box whose message lacks Cargoes
        /// holds null here.
        /// </summary>
        private List<Cargo> _cargoes = new List<Cargo>();
        
        private RsType _rsType;
        [DataMember]
        public RsType RsType
        {
            get { return _rsType; }
            set { _rsType = value; }
        }
        private int _regRwAdmin;
        [DataMember]
        public int RegRwAdmin
        {
            get { return _regRwAdmin; }
            set { _regRwAdmin = value; }
        }
        private OwnershipTypeEnum _ownership;
        [DataMember]
        public OwnershipTypeEnum Ownership
        {
            get { return _ownership; }
            set { _ownership = value; }
        }
        private float _realFreightCapacity;
        [DataMember]
        public float RealFreightCapacity
        {
            get { return _realFreightCapacity; }
            set { _realFreightCapacity = value; }
        }
        private string _number;
        [DataMember]
        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }
        private int _length;
        [DataMember]
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }        
        private float _tareWeight;
        [DataMember]
        public float TareWeight
        {
            get { return _tareWeight; }
            set { _tareWeight = value; }
        }
        private int _owner;
        [DataMember]
        public int Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
        [DataMember]
        public List<Cargo> Cargoes
        {
            get { return _cargoes; }
            set { _cargoes = value; }
        }
        /// <summary>
        /// Adds up RealWeight over every cargo and returns 0 when Cargoes is null or empty. For
        /// example, cargoes of 30.5 and 20 give 50.5. WeightMin is not used in this sum.
        /// </summary>
        public float GetCargoTotalWeight()
        { 
            float cargoWeightTotal = 0;
            if (Cargoes != null)
                cargoWeightTotal = Cargoes.Sum(p => p.RealWeight);

            return cargoWeightTotal;
        }
    }
}

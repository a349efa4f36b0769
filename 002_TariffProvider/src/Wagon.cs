/*
 * A wagon in a consignment, built on BoxBase. It adds axle and escort counts, a substitution
 * value, equipment weight, two oversize records, a purpose code and an optional list of
 * containers. Consignment reads the containers for container dispatches, and IsLoaded checks both
 * the wagon's own cargo weight and those containers.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class Wagon : BoxBase
    {
        private int _axis;
        [DataMember]
        public int Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }

        private int _escortCount;
        [DataMember]
        public int EscortCount
        {
            get { return _escortCount; }
            set { _escortCount = value; }
        }

        private RsReplacesEnum _substitution;
        [DataMember]
        public RsReplacesEnum Substitution
        {
            get { return _substitution; }
            set { _substitution = value; }
        }

        private float _equipmentWeight;
        [DataMember]
        public float EquipmentWeight
        {
            get { return _equipmentWeight; }
            set { _equipmentWeight = value; }
        }

        /// <summary>
        /// Each new wagon gets its own Oversize objects, so IsOversized can be called without a
        /// null check. A deserialized wagon gets them only if the data contains them.
        /// </summary>
        private Oversize _equipOversize = new Oversize();
        [DataMember]
        public Oversize EquipOversize
        {
            get { return _equipOversize; }
            set { _equipOversize = value; }
        }

        private Oversize _wagonOversize = new Oversize();
        [DataMember]
        public Oversize WagonOversize
        {
            get { return _wagonOversize; }
            set { _wagonOversize = value; }
        }

        /// <summary>
        /// New wagons start with purpose code 1.
        /// </summary>
        private int _purposeWagonUsing = 1;
        [DataMember]
        public int PurposeWagonUsing
        {
            get { return _purposeWagonUsing; }
            set { _purposeWagonUsing = value; }
        }

        private bool _wagonAdditional;
        [DataMember]
        public bool WagonAdditional
        {
            get { return _wagonAdditional; }
            set { _wagonAdditional = value; }
        }

        /// <summary>
        /// Left null until a caller assigns a list. Container dispatches in
        /// Consignment.GetCargoTotalWeight read it for every wagon.
        /// </summary>
        private List<Container> _containers;
        [DataMember]
        public List<Container> Containers
        {
            get { return _containers; }
            set { _containers = value; }
        }

        /// <summary>
        /// Makes a deep copy by writing this wagon to memory with DataContractSerializer and
        /// reading it back. Nested Oversize objects, Container objects and the list itself come
        /// back as new instances. Members without a data-contract mark are not carried over.
        /// </summary>
        public Wagon Clone()
        {
            Wagon result = null;

            using (MemoryStream ms = new MemoryStream())
            {
                DataContractSerializer dcs = new DataContractSerializer(typeof(Wagon));
                dcs.WriteObject(ms, this);

                // The stream must be rewound to the start before reading. Otherwise ReadObject
                // would begin at the end of the written data.
                ms.Position = 0;

                result = (Wagon)dcs.ReadObject(ms);
            }

            return result;
        }

        /// <summary>
        /// True when the wagon's own cargo weight is above zero or it holds at least one container.
        /// Example: weight 0 with one container gives true, even if that container is empty. Weight
        /// 0 with a null or empty list gives false.
        /// </summary>
        public bool IsLoaded()
        {
			return GetCargoTotalWeight() > 0f || (_containers != null && _containers.Count > 0);
        }
    }
}

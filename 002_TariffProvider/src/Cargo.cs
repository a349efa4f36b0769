/*
 * Describes one cargo item inside a box. It holds ETSNG and GNG codes, danger class, subclass and
 * UN code, three nullable flags, tariff class, Ett, real and minimum weights and oversize data. It
 * also has two IsUsers flags. All state sits in DataMember properties over fields. IsEmpty counts
 * a cargo with no ETSNG code as absent, and BoxBase.GetCargoTotalWeight sums RealWeight across a
 * box's cargoes.
 */
namespace LordaLia.Tariff.TariffProviderContracts
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    /// <summary>
    /// Данные груза
    /// </summary>
    [DataContract]
    public class Cargo
    {
        /// <summary>
        /// These flags are nullable, so a message can carry null as well as true or false. The
        /// false initializers only apply to objects built in code, because deserialization skips
        /// field initializers.
        /// </summary>
        private System.Nullable<bool> _cargoBulk = false;
        private System.Nullable<bool> _cargoPerishable = false;
        private System.Nullable<bool> _cargoPreсooling = false;
        
        /// <summary>
        /// Created up front so Oversize is not null for code-built cargo. A deserialized cargo
        /// without this member gets null instead.
        /// </summary>
        private Oversize _oversize = new Oversize();

        private int _etsng;
        [DataMember]
        public int EtsngCode
        {
            get { return _etsng; }
            set { _etsng = value; }
        }
        
        KeyValuePair<string, int> _etsngRwAdmin;
        [DataMember]
        public KeyValuePair<string, int> EtsngRwAdmin
        {
            get { return _etsngRwAdmin; }
            set { _etsngRwAdmin = value; }
        }

        private int _gng;
        [DataMember]
        public int GngCode
        {
            get { return _gng; }
            set { _gng = value; }
        }

        private int _dangerClass;
        [DataMember]
        public int DangerClass
        {
            get { return _dangerClass; }
            set { _dangerClass = value; }
        }

        private int _dangerSubClass;
        [DataMember]
        public int DangerSubClass
        {
            get { return _dangerSubClass; }
            set { _dangerSubClass = value; }
        }

        private int _dangerUnCode;
        [DataMember]
        public int DangerUnCode
        {
            get { return _dangerUnCode; }
            set { _dangerUnCode = value; }
        }

        [DataMember]
        public System.Nullable<bool> CargoBulk
        {
            get { return _cargoBulk; }
            set{ _cargoBulk = value; }
        }
        
        [DataMember]
        public System.Nullable<bool> CargoPerishable
        {
            get { return _cargoPerishable; }
            set { _cargoPerishable = value; }
        }

        [DataMember]
        public System.Nullable<bool> CargoPreсooling
        {
            get { return _cargoPreсooling; }
            set { _cargoPreсooling = value; }
        }

        /// <summary>
        /// The empty-string defaults for TariffClass and Ett hold only for code-built objects.
        /// After deserialization these can be null.
        /// </summary>
        string _tariffClass = string.Empty;
        [DataMember]
        public string TariffClass
        {
            get { return _tariffClass; }
            set { _tariffClass = value; }
        }

        string _ett = string.Empty;
        [DataMember]
        public string Ett
        {
            get { return _ett; }
            set { _ett = value; }
        }

        private float _realWeight;
        [DataMember]
        public float RealWeight
        {
            get { return _realWeight; }
            set { _realWeight = value; }
        }

        /// <summary>
        /// Kept apart from RealWeight. Only RealWeight takes part in BoxBase.GetCargoTotalWeight.
        /// </summary>
        float _weightMin;
        [DataMember]
        public float WeightMin
        {
            get { return _weightMin; }
            set { _weightMin = value; }
        }

        [DataMember]
        public Oversize Oversize
        {
            get { return _oversize; }
            set { _oversize = value; }
        }

        bool _isUsersTariffClass;
        [DataMember]
        public bool IsUsersTariffClass
        {
            get { return _isUsersTariffClass; }
            set { _isUsersTariffClass = value; }
        }

        bool _isUsersWeightMin;
        [DataMember]
        public bool IsUsersWeightMin
        {
            get { return _isUsersWeightMin; }
            set { _isUsersWeightMin = value; }
        }

        /// <summary>
        /// Returns true only when the ETSNG code is 0, the int default. A cargo with a GNG code,
        /// weights or flags filled in but no ETSNG code still counts as empty.
        /// </summary>
        public bool IsEmpty()
        { 
            return _etsng == 0;
        }
    }
}

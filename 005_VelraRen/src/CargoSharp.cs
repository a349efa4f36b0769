/*
 * Describes one cargo item: classification codes with the administration id of the Etsng code,
 * danger class, subclass and UN code, bulk, perishable and precooling flags, oversize data, actual
 * and minimum weight, and two text codes. BoxBaseSharp sums RealWeight across its cargo list, and
 * IsEmpty decides whether a cargo counts as present by its EtsngCode alone.
 */
using System;

namespace FenviTo
{
    public class CargoSharp
    {
        private Int32 _etsng;
        private Int32 _etsngRwAdminId;
        private Int32 _gng;
        private Int32 _dangerClass;
        private Int32 _dangerSubClass;
        private Int32 _dangerUnCode;
        private bool _cargoBulk;
        private bool _cargoPerishable;
        private bool _cargoPrecooling;
        /// <summary>
        /// Created with the cargo so Oversize can be read without a null check on a new instance;
        /// callers can still assign null.
        /// </summary>
        private OversizeSharp _oversize = new OversizeSharp();
        private Single _realWeight;
        /// <summary>
        /// TariffClass and Ett start as empty strings rather than null, so they can be read without
        /// a null check until someone assigns null.
        /// </summary>
        private string _tariffClass = String.Empty;
        private string _ett = String.Empty;
        private Single _weightMin;

        public Int32 EtsngCode
        {
            get { return _etsng; }
            set { _etsng = value; }
        }
        public int EtsngRwAdminId
        {
            get { return _etsngRwAdminId; }
            set { _etsngRwAdminId = value; }
        }
        public Int32 GngCode
        {
            get { return _gng; }
            set { _gng = value; }
        }

        public Int32 DangerClass
        {
            get { return _dangerClass; }
            set { _dangerClass = value; }
        }
        public Int32 DangerSubClass
        {
            get { return _dangerSubClass; }
            set { _dangerSubClass = value; }
        }

        public Int32 DangerUnCode
        {
            get { return _dangerUnCode; }
            set { _dangerUnCode = value; }
        }
        public bool CargoBulk
        {
            get { return _cargoBulk; }
            set { _cargoBulk = value; }
        }

        public bool CargoPerishable
        {
            get { return _cargoPerishable; }
            set { _cargoPerishable = value; }
        }
        public bool CargoPrecooling
        {
            get { return _cargoPrecooling; }
            set { _cargoPrecooling = value; }
        }
        public OversizeSharp Oversize
        {
            get { return _oversize; }
            set { _oversize = value; }
        }

        public String TariffClass
        {
            get { return _tariffClass; }
            set { _tariffClass = value; }
        }
        public string Ett
        {
            get { return _ett; }
            set { _ett = value; }
        }
        public Single RealWeight
        {
            get { return _realWeight; }
            set { _realWeight = value; }
        }

        public Single WeightMin
        {
            get { return _weightMin; }
            set { _weightMin = value; }
        }

        /// <summary>
        /// Only EtsngCode being 0 makes a cargo empty; every other field, RealWeight included, is
        /// ignored, so a cargo with a weight but code 0 is still empty.
        /// </summary>
        public Boolean IsEmpty()
        {
            return _etsng == 0;
        }
    }
}

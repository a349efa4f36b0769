/*
 * Describes one cargo entry: its ETSNG and GNG codes, danger class and subclass, handling flags,
 * oversize data, weights and tariff strings, all marked as data members. Two comparisons rest on
 * these fields. The static Compaire checks a fixed set of classification fields between two
 * cargoes. GetCompaireHashString builds a text key whose content depends on WagonsSetReasonEnum
 * flags, and BoxBaseLight appends that key for each of its cargoes. A zero ETSNG code marks an
 * empty cargo, and both IsEmpty and the key builder rely on that.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace FenviTo
{
    [DataContract]
    class CargoLight
    {
        [DataMember]
        int _etsng;

        [DataMember]
        string _etsngName = string.Empty;

        [DataMember]
        KeyValuePair<string, int> _etsngRwAdminId;

        [DataMember]
        int _gng;

        [DataMember]
        string _gngName = string.Empty;

        [DataMember]
        int _dangerClass;

        [DataMember]
        int _dangerSubClass;

        [DataMember]
        bool _cargoBulk;

        [DataMember]
        bool _cargoPerishable;

        [DataMember]
        bool _cargoPrecooling;

        [DataMember]
        OversizeLight _oversize = new OversizeLight();

        [DataMember]
        float _realWeight;

        [DataMember]
        float _weightMin;

        [DataMember]
        string _tariffClass = string.Empty;
        [DataMember]
        string _etsngTariffClass = string.Empty;

        [DataMember]
        string _ett = string.Empty;
        [DataMember]
        string _gngEtt = string.Empty;

        /// <summary>
        /// This builder is separate from any box's builder, so a box can append this cargo's key
        /// while it is building its own. It is not a data member.
        /// </summary>
        private StringBuilder _sb;

        /// <summary>
        /// Two nulls count as equal, and a single null never matches. Otherwise the codes, danger
        /// class and subclass, the three handling flags and the oversize data must all match.
        /// Weights, names, tariff class and ETT strings play no part, so cargoes that differ only
        /// in weight compare as equal.
        /// </summary>
        public static bool Compaire(CargoLight cargo1, CargoLight cargo2)
        {
            bool result = false;
            if (cargo1 == null && cargo2 == null)
                result = true;
            else if (cargo1 == null)
                result = false;
            else if (cargo2 == null)
                result = false;
            else
                result = (cargo1.EtsngCode == cargo2.EtsngCode
                          && cargo1.GngCode == cargo2.GngCode
                          && cargo1.DangerClass == cargo2.DangerClass
                          && cargo1.DangerSubClass == cargo2.DangerSubClass
                          && cargo1.CargoBulk == cargo2.CargoBulk
                          && cargo1.CargoPerishable == cargo2.CargoPerishable
                          && cargo1.CargoPreсooling == cargo2.CargoPreсooling
                          && OversizeLight.Compaire(cargo1.Oversize, cargo2.Oversize));

            return result;
        }
        #region Properties

        public int EtsngCode
        {
            get
            {
                return this._etsng; 
            }

            set
            {
                this._etsng = value; 
            }
        }

        public KeyValuePair<string, int> EtsngRwAdminId
        {
            get
            {
                return _etsngRwAdminId; 
            }

            set
            {
                _etsngRwAdminId = value; 
            }
        }

        public int GngCode
        {
            get
            {
                return _gng; 
            }

            set
            {
                _gng = value; 
            }
        }

        public int DangerClass
        {
            get
            {
                return this._dangerClass; 
            }

            set
            {
                this._dangerClass = value; 
            }
        }

        public int DangerSubClass
        {
            get
            {
                return this._dangerSubClass; 
            }

            set
            {
                this._dangerSubClass = value; 
            }
        }

        public bool CargoBulk
        {
            get
            {
                return this._cargoBulk; 
            }

            set
            {
                this._cargoBulk = value; 
            }
        }

        public bool CargoPerishable
        {
            get
            {
                return this._cargoPerishable; 
            }

            set
            {
                this._cargoPerishable = value; 
            }
        }

        public bool CargoPreсooling
        {
            get
            {
                return this._cargoPrecooling; 
            }

            set
            {
                this._cargoPrecooling = value; 
            }
        }

        public OversizeLight Oversize
        {
            get
            {
                return this._oversize; 
            }

            set
            {
                this._oversize = value; 
            }
        }

        public float RealWeight
        {
            get
            {
                return this._realWeight; 
            }

            set
            {
                this._realWeight = value; 
            }
        }

        public float WeightMin
        {
            get
            {
                return _weightMin;
            }

            set
            {
                _weightMin = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Only the class counts: a cargo with class 0 and a nonzero subclass is reported as not
        /// dangerous.
        /// </summary>
        public bool IsCargoDangerous()
        {
            return this._dangerClass != 0;
        }

        /// <summary>
        /// A zero ETSNG code means no cargo, and the type part of GetCompaireHashString keys on the
        /// same test.
        /// </summary>
        public bool IsEmpty()
        {
            return _etsng == 0;
        }

        /// <summary>
        /// The class is written twice, once alone and once before the subclass. Class 3 with
        /// subclass 1 gives "3/3.1", and class 0 with subclass 2 gives "0/0.2". Both zero give an
        /// empty string.
        /// </summary>
        public string DangerToString()
        {
            if (DangerClass != 0 || DangerSubClass != 0)
                return string.Format("{0}/{0}.{1}", DangerClass, DangerSubClass);
            return string.Empty;
        }

        /// <summary>
        /// With only CargoRealWeightDiff and a weight of 60, the key is "60*". With CargoTypeDiff
        /// on a cargo whose ETSNG code is 0, the type part shrinks to "0*", so such cargoes match
        /// whatever their other fields hold.
        /// </summary>
        internal string GetCompaireHashString(WagonsSetReasonEnum reason)
        {
            if (this._sb == null)
                this._sb = new StringBuilder();
            _sb.Clear();
            string sep = "*";

            if (reason.HasFlag(WagonsSetReasonEnum.CargoRealWeightDiff))
                _sb.Append(_realWeight).Append(sep);

            if (reason.HasFlag(WagonsSetReasonEnum.CargoTypeDiff))
            {
                // Для порожнего контейнера 
                if (_etsng == 0)
                    _sb.Append(0).Append(sep);
                else
                {
                    // Two keys are equal only when the same fields appear in the same sequence, so
                    // the order of these appends matters. Names, EtsngRwAdminId, _etsngTariffClass
                    // and _gngEtt are not part of the key.
                    _sb.Append(_etsng).Append(sep);
                    _sb.Append(GngCode).Append(sep);
                    _sb.Append(_dangerClass).Append(sep);
                    _sb.Append(_dangerSubClass).Append(sep);
                    _sb.Append(_cargoBulk).Append(sep);
                    _sb.Append(_cargoPerishable).Append(sep);
                    _sb.Append(_cargoPrecooling).Append(sep);
                    // Доп свойства по негабаритности или отправки в/из ВСПС учитывать только то, что
                    // не равно 0, поэтому проверяем IsOversized()
                    if (_oversize.IsOversized())
                        _sb.Append(_oversize.ToString()).Append(sep);
                    // _tariffClass and _ett start as empty strings, so an unset value still adds a
                    // bare separator and keeps the later fields in position.
                    _sb.Append(_tariffClass).Append(sep);
                    _sb.Append(_ett).Append(sep);
                    _sb.Append(_weightMin).Append(sep);
                }
            }

            return _sb.ToString();
        }
        #endregion
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TMCalcExtended
{
    /// <summary>
    /// Класс модели данных груза
    /// </summary>
    [DataContract]
    internal class CargoLight
    {
        /// <summary>
        /// Код ЕТСНГ уникальный код
        /// </summary>
        [DataMember]
        private int _etsngId;
        /// <summary>
        /// Код груза ЕТСНГ
        /// </summary>
        [DataMember]
        private int _etsng = 0;
        /// <summary>
        /// Наименование груза ЕТСНГ
        /// </summary>
        [DataMember]
        private string _etsngName = string.Empty;
        /// <summary>
        /// Железная дорога ETSNG
        /// </summary>
        [DataMember]
        private KeyValuePair<string, int> _etsngRwAdmin = new KeyValuePair<string, int>();
        /// <summary>
        /// Код груза ГНГ  уникальный код
        /// </summary>
        [DataMember]
        private int _gngId;
        /// <summary>
        /// Код груза ГНГ 
        /// </summary>
        [DataMember]
        private int _gng = 0;
        /// <summary>
        /// Наименование груза ГНГ
        /// </summary>
        [DataMember]
        private string _gngName = string.Empty;
        /// <summary>
        /// класс опасности груза
        /// </summary>
        [DataMember]
        private int _dangerClass = 0;
        /// <summary>
        /// подкласс опасности груза
        /// </summary>
        [DataMember]
        private int _dangerSubClass = 0;
        /// <summary>
        /// код ООН опасных грузов
        /// </summary>
        [DataMember]
        private int _dangerUnCode = 0;
        /// <summary>
        /// класс опасности груза по ETSNG
        /// </summary>
        [DataMember]
        private int _etsngDangerClass = 0;
        /// <summary>
        /// подкласс опасности груза по ETSNG
        /// </summary>
        [DataMember]
        private int _etsngDangerSubClass = 0;
        /// <summary>
        /// наливные грузы
        /// </summary>
        [DataMember]
        private bool _cargoBulk = false;
        /// <summary>
        /// Скоропортящиеся грузы
        /// </summary>
        [DataMember]
        private bool _cargoPerishable = false;
        /// <summary>
        /// Груз требует предварительной выдержки
        /// </summary>
        [DataMember]
        private bool _cargoPreсooling = false;
        /// <summary>
        /// Данные об оверсайзе
        /// </summary>
        [DataMember]
        private OversizeLight _oversize = new OversizeLight();
        /// <summary>
        /// Тарифный класс груза (тарифная категория)
        /// </summary>
        [DataMember]
        private string _tariffClass = string.Empty;
        /// <summary>
        /// Тарифный класс груза по ЕТСНГ (тарифная категория)
        /// </summary>
        [DataMember]
        private string _etsngTariffClass = string.Empty;
        /// <summary>
        /// Код ЭТТ на уровне ЕТСНГ
        /// </summary>
        [DataMember]
        private string _ett = string.Empty;
        /// <summary>
        /// Код ЭТТ на уровне ГНГ
        /// </summary>
        [DataMember]
        private string _gngEtt = string.Empty;
        /// <summary>
        /// Фактический вес груза
        /// </summary>
        [DataMember]
        private float _realWeight = 0;
        /// <summary>
        /// Минимальный вес при перевозке в данном контейнере
        /// </summary>
        [DataMember]
        private float _weightMin = 0;
        /// <summary>
        /// Минимальный вес при перевозке в данном контейнере по ЕТСНГ
        /// </summary>
        [DataMember]
        private float _etsngWeightMin = 0;
        /// <summary>
        /// Id типа контейнера
        /// </summary>
        [DataMember]
        private int _rollingStockId = 0;
        /// <summary>
        /// тарифный класс груза определен пользователем 
        /// </summary>
        [DataMember]
        private bool _isUsersTariffClass = false;       
        /// <summary>
        /// Минимальный вес определен пользователем
        /// </summary>
        [DataMember]
        private bool _isUsersWeightMin = false;


        /// <summary>
        /// Сравнить грузы
        /// </summary>
        /// <param name="cargo1"></param>
        /// <param name="cargo2"></param>
        /// <returns></returns>
        public static bool Compaire(CargoLight cargo1, CargoLight cargo2)
        {
            // Two nulls are equal and exactly one null is unequal. Fields are compared only when
            // both cargoes exist.
            bool isEqual = false;
            if(cargo1 == null && cargo2 == null)
            {
                isEqual = true;
            }
            else if(cargo1 == null || cargo2 == null)
            {
                isEqual = false;
            }
            else
            {
                // Only the listed fields take part. Ids, names, weights, RollingStockId,
                // EtsngRwAdmin, EtsngTariffClass, GngEtt and the ETSNG danger class and subclass
                // are ignored, so two cargoes that differ only in RealWeight or WeightMin count as
                // equal. The user flags do take part, so the same tariff class entered by the user
                // and taken from the reference data compares unequal. String fields use ordinal,
                // case-sensitive comparison, and null does not equal an empty string.
                isEqual = cargo1.EtsngCode == cargo2.EtsngCode
                    && cargo1.GngCode == cargo2.GngCode
                    && cargo1.DangerClass == cargo2.DangerClass
                    && cargo1.DangerSubClass == cargo2.DangerSubClass
                    && cargo1.DangerUnCode == cargo2.DangerUnCode
                    && cargo1.CargoBulk == cargo2.CargoBulk
                    && cargo1.CargoPerishable == cargo2.CargoPerishable
                    && cargo1.CargoPreсooling == cargo2.CargoPreсooling
                    && OversizeLight.Compaire(cargo1.Oversize, cargo2.Oversize)
                    && cargo1.TariffClass == cargo2.TariffClass
                    && cargo1.Ett == cargo2.Ett
                    && cargo1.IsUsersTariffClass == cargo2.IsUsersTariffClass
                    && cargo1.IsUsersWeightMin == cargo2.IsUsersWeightMin;
            }
            return isEqual;
        }

        #region Properties

        /// <summary>
        /// Код ЕТСНГ уникальный код
        /// </summary>
        public int EtsngId
        {
            get { return _etsngId; }
            set
            {
                _etsngId = value;
            }
        }
        /// <summary>
        /// Код груза ЕТСНГ
        /// </summary>
        public int EtsngCode
        {
            // Zero here means no cargo for IsEmpty, whatever the other fields hold.
            get { return _etsng; }
            set
            {
                _etsng = value;
            }
        }
        /// <summary>
        /// Наименование груза ЕТСНГ
        /// </summary>
        public string EtsngName
        {
            get { return _etsngName; }
            set
            {
                _etsngName = value;
            }
        }
        /// <summary>
        /// Железная дорога ETSNG
        /// </summary>
        public KeyValuePair<string, int> EtsngRwAdmin
        {
            get { return _etsngRwAdmin; }
            set
            {
                _etsngRwAdmin = value;
            }
        }
        /// <summary>
        /// Код груза ГНГ  уникальный код
        /// </summary>
        public int GngId
        {
            get { return _gngId; }
            set
            {
                _gngId = value;
            }
        }
        /// <summary>
        /// Код груза ГНГ 
        /// </summary>
        public int GngCode
        {
            get { return _gng; }
            set
            {
                _gng = value;
            }
        }
        /// <summary>
        /// Наименование груза ГНГ
        /// </summary>
        public string GngName
        {
            get { return _gngName; }
            set
            {
                _gngName = value;
            }
        }
        /// <summary>
        /// класс опасности груза
        /// </summary>
        public int DangerClass
        {
            get { return _dangerClass; }
            set
            {
                _dangerClass = value;
            }
        }
        /// <summary>
        /// подкласс опасности груза
        /// </summary>
        public int DangerSubClass
        {
            get { return _dangerSubClass; }
            set
            {
                _dangerSubClass = value;
            }
        }
        /// <summary>
        /// код ООН опасных грузов
        /// </summary>
        public int DangerUnCode
        {
            get { return _dangerUnCode; }
            set
            {
                _dangerUnCode = value;
            }
        }
        /// <summary>
        /// класс опасности груза по ETSNG
        /// </summary>
        public int EtsngDangerClass
        {
            get { return _etsngDangerClass; }
            set
            {
                _etsngDangerClass = value;
            }
        }
        /// <summary>
        /// подкласс опасности груза по ETSNG
        /// </summary>
        public int EtsngDangerSubClass
        {
            get { return _etsngDangerSubClass; }
            set
            {
                _etsngDangerSubClass = value;
            }
        }
        /// <summary>
        /// наливные грузы
        /// </summary>
        public bool CargoBulk
        {
            get { return _cargoBulk; }
            set
            {
                _cargoBulk = value;
            }
        }
        /// <summary>
        /// Скоропортящиеся грузы
        /// </summary>
        public bool CargoPerishable
        {
            get { return _cargoPerishable; }
            set
            {
                _cargoPerishable = value;
            }
        }
        /// <summary>
        /// Груз требует предварительной выдержки
        /// </summary>
        public bool CargoPreсooling
        {
            get { return _cargoPreсooling; }
            set
            {
                _cargoPreсooling = value;
            }
        }
        /// <summary>
        /// Данные об оверсайзе
        /// </summary>
        public OversizeLight Oversize
        {
            // Starts as a new OversizeLight, but the setter accepts null, and Compaire passes the
            // value on to OversizeLight.Compaire as it is.
            get { return _oversize; }
            set
            {
                _oversize = value;
            }
        }
        /// <summary>
        /// Тарифный класс груза (тарифная категория)
        /// </summary>
        public string TariffClass
        {
            get { return _tariffClass; }
            set
            {
                _tariffClass = value;
            }
        }
        /// <summary>
        /// Тарифный класс груза по ЕТСНГ (тарифная категория)
        /// </summary>
        public string EtsngTariffClass
        {
            get { return _etsngTariffClass; }
            set
            {
                _etsngTariffClass = value;
            }
        }
        /// <summary>
        /// Код ЭТТ на уровне ЕТСНГ
        /// </summary>
        public string Ett
        {
            get { return _ett; }
            set
            {
                _ett = value;
            }
        }
        /// <summary>
        /// Код ЭТТ на уровне ГНГ
        /// </summary>
        public string GngEtt
        {
            get { return _gngEtt; }
            set
            {
                _gngEtt = value;
            }
        }
        /// <summary>
        /// Фактический вес груза
        /// </summary>
        public float RealWeight
        {
            // BoxBaseLight.GetCargoTotalWeight sums this value, while Compaire ignores it.
            get { return _realWeight; }
            set
            {
                _realWeight = value;
            }
        }
        /// <summary>
        /// Минимальный вес при перевозке в данном контейнере
        /// </summary>
        public float WeightMin
        {
            get { return _weightMin; }
            set
            {
                _weightMin = value;
            }
        }
        /// <summary>
        /// Минимальный вес при перевозке в данном контейнере по ЕТСНГ
        /// </summary>
        public float EtsngWeightMin
        {
            get { return _etsngWeightMin; }
            set
            {
                _etsngWeightMin = value;
            }
        }
        /// <summary>
        /// Id типа контейнера
        /// </summary>
        public int RollingStockId
        {
            get { return _rollingStockId; }
            set
            {
                _rollingStockId = value;
            }
        }
        /// <summary>
        /// тарифный класс груза определен пользователем 
        /// </summary>
        public bool IsUsersTariffClass
        {
            get { return _isUsersTariffClass; }
            set
            {
                _isUsersTariffClass = value;
            }
        }        
        /// <summary>
        /// Минимальный вес определен пользователем
        /// </summary>
        public bool IsUsersWeightMin
        {
            get { return _isUsersWeightMin; }
            set
            {
                _isUsersWeightMin = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Груз пуст
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Emptiness depends on the ETSNG code alone. A cargo with a GNG code, a name or a
            // weight but EtsngCode 0 still counts as empty.
            return _etsng == 0;
        }
        /// <summary>
        /// Класс опасности грузов как строка
        /// </summary>
        /// <returns></returns>
        public string DangerToString()
        {
            // A zero class with a nonzero subclass still produces text: class 0, subclass 2 gives
            // "0/0.2". An empty string comes back only when both are zero.
            if (DangerClass != 0 || DangerSubClass != 0)
            {
                // The class is written twice, before the slash and as the prefix of the subclass:
                // class 3, subclass 1 gives "3/3.1".
                return  string.Format("{0}/{0}.{1}", DangerClass, DangerSubClass);
            }
            return  string.Empty;
        }
        /// <summary>
        /// Класс опасности грузов как строка
        /// </summary>
        /// <returns></returns>
        public string EtsngDangerToString()
        {
            // This follows the same rule as DangerToString but uses the ETSNG class and subclass:
            // ETSNG class 8, subclass 0 gives "8/8.0".
            if (EtsngDangerClass != 0 || EtsngDangerSubClass != 0)
            {
                return string.Format("{0}/{0}.{1}", EtsngDangerClass, EtsngDangerSubClass);
            }
            return string.Empty;
        }

        public override string ToString()
        {
            // EtsngName starts as an empty string. It can still be null if it is set that way, or
            // if the member is missing from deserialized data, because DataContractSerializer
            // skips field initializers.
            return EtsngName;
        }

        #endregion Methods
    }
}

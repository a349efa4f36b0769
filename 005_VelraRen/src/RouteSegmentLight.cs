using System.Collections.Generic;

namespace FenviTo
{
    ///<summary>
    /// Протяженность участков жд. для взимания жд.сбора.
    ///</summary>
    internal class RouteSegmentLight
    {
        ///<summary>
        /// Первая станция участка ЖД.(Если передается с Группой дорог то должна совпадать с границей)
        ///</summary>
        private StationLight _firstStation;

        ///<summary>
        /// Последняя станция участка ЖД.(Если передается с Группой дорог то должна совпадать с границей)
        ///</summary>
        private StationLight _lastStation;

        ///<summary>
        /// Фактическое расстояние
        ///</summary>
        private int _realLength;

        ///<summary>
        /// Длина пробега, применяемая в расчетах.
        ///</summary>
        private int _tariffLength;

        ///<summary>
        /// Признак роста тарифа
        ///</summary>
        private KeyValuePair<string, int> _postsType;

        ///<summary>
        /// Признак движения: порожняком, груженным.
        ///</summary>
        private KeyValuePair<string, int> _transportationKind;

        public StationLight FirstStation
        {
            get { return _firstStation; }
            set { _firstStation = value; }
        }

        public StationLight LastStation
        {
            get { return _lastStation; }
            set { _lastStation = value; }
        }

        public int RealLength
        {
            get { return _realLength; }
            set { _realLength = value; }
        }

        /// <summary>
        /// Nothing ties this to RealLength, and either value may be zero or negative.
        /// </summary>
        public int TariffLength
        {
            get { return _tariffLength; }
            set { _tariffLength = value; }
        }

        /// <summary>
        /// KeyValuePair is a struct, so until assigned it holds a null Key and a Value of 0, and
        /// callers must not assume Key is non-null.
        /// </summary>
        public KeyValuePair<string, int> PostsType
        {
            get { return _postsType; }
            set { _postsType = value; }
        }

        public KeyValuePair<string, int> TransportationKind
        {
            get { return _transportationKind; }
            set { _transportationKind = value; }
        }

        public RouteSegmentLight()
        {
            // Both stations start as empty objects with Id and RwAdminId 0, so these properties
            // are never null unless a caller assigns null through the setter.
            _firstStation = new StationLight();
            _lastStation = new StationLight();
        }
    }
}

using System;
using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
    /// <summary>
    /// Сегмент по АО дирекциям.
    /// </summary>
    public class RouteSegmentSharp
    {
        // Станция начала по АО
        private StationSharp _firstStation;

        // Станция конца по АО
        private StationSharp _lastStation;

        // Реальная протяженность от одной непустой станции до другой без учета пустых
        private Int32 _realLength;

        // Протяженность сегмента в тарифных километрах
        private Int32 _tariffLength;

        // Переменная по расчетам через станции портовых терминалов
        private PostsTypeEnum _postsType;

        // Признак локомотивной тяги
        private TransportationKindEnum _transportationKind;

        /// <summary>
        /// Станция начала по АО.
        /// </summary>
        public StationSharp FirstStation
        {
            // Both stations stay null until assigned; no constructor creates them.
            get
            {
                return _firstStation;
            }
            
            internal set
            {
                _firstStation = value;
            }
        }

        /// <summary>
        /// Станция конца по АО
        /// </summary>
        public StationSharp LastStation
        {
            get
            {
                return _lastStation;
            }
            
            internal set
            {
                _lastStation = value;
            }
        }

        /// <summary>
        /// Реальная протяженность от одной непустой станции до другой без учета пустых.
        /// </summary>
        public Int32 RealLength
        {
            // RealLength and TariffLength are kept apart, because the tariff length used for
            // pricing can differ from the real length of the segment.
            get
            {
                return _realLength;
            }
            
            internal set
            {
                _realLength = value;
            }
        }

        /// <summary>
        /// Протяженность сегмента в тарифных километрах.
        /// </summary>
        public Int32 TariffLength
        {
            get
            {
                return _tariffLength;
            }
            
            internal set
            {
                _tariffLength = value;
            }
        }

        /// <summary>
        /// Переменная по расчетам через станции портовых терминалов.
        /// </summary>
        public PostsTypeEnum PostsType
        {
            // Unlike CountryUnitSharp, no initial value is given here, so PostsType and
            // TransportationKind start at the enum zero value.
            get
            {
                return _postsType;
            }
            
            internal set
            {
                _postsType = value;
            }
        }

        /// <summary>
        /// Признак локомотивной тяги.
        /// </summary>
        public TransportationKindEnum TransportationKind
        {
            get
            {
                return _transportationKind;
            }
            
            internal set
            {
                _transportationKind = value;
            }
        }
    }
}

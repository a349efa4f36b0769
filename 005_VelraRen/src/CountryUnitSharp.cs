using System;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа компонентной единицы расчета.
    /// </summary>
    public class CountryUnitSharp : LogUnitResultSharp
    {
        // Причина решения.
        private ReasonCalculationEnum _reasonCalculation = ReasonCalculationEnum.DirectRoute;

        // Время в пути.
        private Int32 _travelTime;
        
        // Код страны.
        private Int32 _countryCode;

        // Имя страны.
        private String _countryName = String.Empty;

        // Выполнялся ли расчет в этом КУ.
        private Boolean _isCalculated;

        // Признак расчета через станции станции портовых терминалов.
        private PostsTypeEnum _postsType = PostsTypeEnum.PostInternal;


        // Признак транспортировки составом или грузом
        private TransportationKindEnum _transportationKind = TransportationKindEnum.Normal;

        // Продолжительность маршрута в данной КУ.
        private Int32 _routeLength;

        // Код пограничной станции.
        private Int32 _stationFromEsr;
        
        // Код пограничной станции.
        private Int32 _stationToEsr;

        // Итоговый тариф.
        private CostValueSharp _tariff = new CostValueSharp();

        // Ставка НДС
        private Single _vatPercentage = Single.NaN;

        /// <summary>
        /// Причина расчета.
        /// </summary>
        public ReasonCalculationEnum ReasonCalculation
        {
            // Defaults to DirectRoute. CountryResultSharp filters units with HasFlag on this
            // value, so a unit whose reason has bits outside the filter is left out of its totals.
            get
            {
                return _reasonCalculation;
            }
            
            internal set
            {
                _reasonCalculation = value;
            }
        }

        /// <summary>
        /// Код страны.
        /// </summary>
        public Int32 CountryCode
        {
            get
            {
                return _countryCode;
            }
            
            internal set
            {
                _countryCode = value;
            }
        }


        /// <summary>
        /// Имя страны.
        /// </summary>
        public String CountryName
        {
            get
            {
                return _countryName;
            }
            
            internal set
            {
                _countryName = value;
            }
        }


        /// <summary>
        /// Выполнялся ли расчет в этом КУ.
        /// </summary>
        public Boolean IsCalculated
        {
            get
            {
                // Stays false unless set.
                return _isCalculated;
            }

            internal set
            {
                _isCalculated = value;
            }
        }


        /// <summary>
        /// Признак расчета через станции станции портовых терминалов.
        /// </summary>
        public PostsTypeEnum PostsType
        {
            get
            {
                // Defaults to PostInternal, and TransportationKind to Normal, when nothing is
                // assigned.
                return _postsType;
            }

            internal set
            {
                _postsType = value;
            }
        }

        /// <summary>
        /// Признак транспортировки составом или грузом.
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

        /// <summary>
        /// Продолжительность маршрута в данной КУ.
        /// </summary>
        public Int32 RouteLength
        {
            get
            {
                // CountryResultSharp adds this value across units to get the route length.
                return _routeLength;
            }

            internal set
            {
                _routeLength = value;
            }
        }

        /// <summary>
        /// Код пограничной станции.
        /// </summary>
        public Int32 StationFromEsr
        {
            get
            {
                // StationFromEsr and StationToEsr stay 0 until assigned.
                return _stationFromEsr;
            }

            internal set
            {
                _stationFromEsr = value;
            }
        }

        /// <summary>
        /// Код пограничной станции.
        /// </summary>
        public Int32 StationToEsr
        {
            get
            {
                return _stationToEsr;
            }

            internal set
            {
                _stationToEsr = value;
            }
        }

        /// <summary>
        /// Итоговый тариф.
        /// </summary>
        public CostValueSharp Tariff
        {
            get
            {
                // Starts as an empty cost with currency code 0.
                return _tariff;
            }

            internal set
            {
                _tariff = value;
            }
        }

        /// <summary>
        /// Время в пути
        /// </summary>
        public Int32 TravelTime
        {
            get
            {
                // CountryResultSharp takes the maximum of this value across units, not the sum.
                return _travelTime;
            }

            internal set
            {
                _travelTime = value;
            }
        }

        /// <summary>
        /// Ставка НДС
        /// </summary>
        public Single VatPercentage
        {
            get
            {
                // NaN by default marks the rate as not set. NaN compares unequal to everything,
                // itself included, so test it with Single.IsNaN, not ==.
                return _vatPercentage;
            }

            internal set
            {
                _vatPercentage = value;
            }
        }
    }
}

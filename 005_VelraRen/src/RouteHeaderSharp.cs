/*
 * Carries the input that describes a route: formation type, source and target countries, departure
 * and arrival stations, intermediate stations and per-segment tariff distance settings. The
 * constructor and field initializers give every reference field a fresh empty object, so a newly
 * created header never returns null from its getters. The setters are public and accept any value,
 * including null. VelraRenSharp.CalculateRoute takes a header as its route input, and
 * RouteHeaderConsSharp extends it with a return station.
 */
using System.Collections.Generic;

using LordaLia.Tariff.TariffProviderContracts;


namespace FenviTo
{
    /// <summary>
    /// Заголовок маршрута перевозки.
    /// </summary>
    public class RouteHeaderSharp
    {
        // Тип формирования
        private FormationPlanEnum _typeFormation;

        // Страна источник
        private CountrySharp _countrySource;

        // Страна получатель
        private CountrySharp _countryTarget;

        // Станция отправления
        private StationSharp _stationFrom;

        // Станция назначения
        private StationSharp _stationTo;

        // Промежуточные станции маршрута
        private List<StationSharp> _viaStations = new List<StationSharp>();

        // Таблица тарифных расстояний для расчета тарифа.
        private List<TariffSegmentSettingsSharp> _tariffSegmentSettings = new List<TariffSegmentSettingsSharp>();

        /// <summary>
        /// Конструктор.
        /// </summary>
        public RouteHeaderSharp()
        {
            // Each header gets its own country and station instances, so changing one header's
            // stations does not change another's; the two lists come from field initializers
            // instead.
            _countrySource = new CountrySharp();
            _countryTarget  = new CountrySharp();
            _stationFrom     = new StationSharp();
            _stationTo      = new StationSharp();
        }

        /// <summary>
        /// Тип формирования.
        /// </summary>
        public FormationPlanEnum TypeFormation 
        { 
            get
            {
                return _typeFormation;
            }
            
            set
            { 
                _typeFormation = value;
            }  
        }

        /// <summary>
        /// Страна источник.
        /// </summary>
        public CountrySharp CountrySource 
        { 
            get
            {
                return _countrySource;
            }
            
            // The setter stores the object as given; assigning null here undoes the non-null
            // default set in the constructor.
            set
            { 
                _countrySource = value;
            }  
        }

        /// <summary>
        /// Страна цели.
        /// </summary>
        public CountrySharp CountryTarget 
        { 
            get
            {
                return _countryTarget;
            }
            
            set
            { 
                _countryTarget = value;
            }  
        }

        /// <summary>
        /// Станция отправления.
        /// </summary>
        public StationSharp StationFrom 
        { 
            get
            {
                return _stationFrom;
            }
            
            set
            { 
                _stationFrom = value;
            }  
        }

        /// <summary>
        /// Станция назначения.
        /// </summary>
        public StationSharp StationTo 
        { 
            get
            {
                return _stationTo;
            }
            
            set
            { 
                _stationTo = value;
            }  
        }

        /// <summary>
        /// Промежуточные станции маршрута.
        /// </summary>
        public List<StationSharp> StationsVia 
        { 
            get
            {
                return _viaStations;
            }
            
            // Assigning replaces the list reference itself, so a list passed in is shared with the
            // caller, not copied, and later changes on either side are seen by both.
            set
            { 
                _viaStations = value;
            }  
        }
        
        /// <summary>
        /// Таблица тарифных расстояний для расчета тарифа.
        /// </summary>
        public List<TariffSegmentSettingsSharp> TariffSegmentSettings 
        { 
            get
            {
                return _tariffSegmentSettings;
            }

            // Same reference rules as StationsVia; assigning null leaves readers with no list to
            // iterate.
            set
            { 
                _tariffSegmentSettings = value;
            }  
        }
    }
}

/*
 * Gathers every input of one consolidation calculation: dates, route header, dispatch, wagon set,
 * special rate conditions, coefficients, locomotive and cargo estimation. Each part is a separate
 * light object created with its own defaults. A new instance can therefore be read without null
 * checks until a setter replaces a part with null.
 */
using System;
using System.Collections.Generic;
using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
    class ConsLight
    {
        #region fields

        string _consId = string.Empty;
        string _name = string.Empty;
        string _description = string.Empty;
        /// <summary>
        /// Both dates take the local date at construction, with the time set to midnight.
        /// </summary>
        DateTime _modelDate = DateTime.Today.Date;
        DateTime _dateCreated = DateTime.Today.Date;

        RouteHeaderConsLight _routeHeader = new RouteHeaderConsLight();
        /// <summary>
        /// Declared as DispatchLight, but it starts as a DispatchWagonLoadInner instance.
        /// </summary>
        DispatchLight _dispatch = new DispatchWagonLoadInner();
        List<WagonLight> _wagonsSet = new List<WagonLight>();
        ConsSpecialRateLight _specialRate = new ConsSpecialRateLight();
        ConsCoeffLight _coeffCons = new ConsCoeffLight();
        ConsLocomotiveLight _locomotive = new ConsLocomotiveLight();
        ConsCargoEstimationLight _cargoEstimation = new ConsCargoEstimationLight();
        #endregion
        #region  constructors

        /// <summary>
        /// The constructor replaces every part the field initializers already made. The one
        /// difference is the wagon set, which here begins with one default WagonLight instead of
        /// empty, so WagonsSet[0] exists on a fresh object.
        /// </summary>
        public ConsLight()
        {
            _routeHeader = new RouteHeaderConsLight();
            _dispatch = new DispatchWagonLoadInner();
            _wagonsSet = new List<WagonLight>{ new WagonLight()};
            _specialRate = new ConsSpecialRateLight();
            _coeffCons = new ConsCoeffLight();
            _locomotive = new ConsLocomotiveLight();
            _cargoEstimation = new ConsCargoEstimationLight();
        }

        #endregion
        #region Properties
        /// <summary>
        /// Дата формирования модели консолидации
        /// </summary>
        public DateTime ModelDate
        {
            get
            {
                return _modelDate;
            }

            set
            {
                _modelDate = value;
            }
        }
        /// <summary>
        /// Дата формирования консолидации
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return _dateCreated;
            }

            set
            {
                _dateCreated = value;
            }
        }
        /// <summary>
        /// Параметры маршрута использования род.состава
        /// </summary>
        public RouteHeaderConsLight RouteHeader
        {
            get
            {
                return _routeHeader;
            }

            set
            {
                _routeHeader = value;
            }
        }

        /// <summary>
        /// Параметры отправки
        /// </summary>
        public DispatchLight Dispatch
        {
            get
            {
                return _dispatch;
            }

            set
            {
                _dispatch = value;
            }
        }

        /// <summary>
        /// Набор родов состава для расчета
        /// </summary>
        public List<WagonLight> WagonsSet
        {
            get
            {
                return _wagonsSet;
            }

            // Replacing the list drops the default wagon that the constructor added.
            set
            {
                _wagonsSet = value;
            }
        }

        /// <summary>
        /// Прочие условия расчета
        /// </summary>
        public ConsSpecialRateLight SpecialRate
        {
            get
            {
                return _specialRate;
            }

            set
            {
                _specialRate = value;
            }
        }

        /// <summary>
        /// Starts as a default ConsCoeffLight, which reports IsByDefault as true.
        /// </summary>
        public ConsCoeffLight CoeffCons
        {
            get
            {
                return _coeffCons;
            }

            set
            {
                _coeffCons = value;
            }
        }

        /// <summary>
        /// Starts with the declared type id 1 set by ConsLocomotiveLight.
        /// </summary>
        public ConsLocomotiveLight Locomotive
        {
            get
            {
                return _locomotive;
            }
            set
            {
                _locomotive = value;
            }
        }

        /// <summary>
        /// Starts with amount 0 and currency id 0, so IsEmpty is true until both are set.
        /// </summary>
        public ConsCargoEstimationLight CargoEstimation
        {
            get
            {
                return _cargoEstimation;
            }

            set
            {
                _cargoEstimation = value;
            }
        }
        #endregion
    }
}

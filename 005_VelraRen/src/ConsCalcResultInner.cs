/*
 * Carries the outcome of one calculation: a success flag, the date it was calculated for and the
 * date it was created, source id and culture, the route, per-country results, notifications, the
 * reason for the calculation, group count, tariff, travel time, cargo weight and calculation
 * counters. It is a plain property bag with no logic, and every property reads and writes its
 * backing field directly. The initial values set on the fields are therefore what a new instance
 * reports.
 */
using System;
using System.Collections.Generic;

namespace FenviTo
{
    internal class ConsCalcResultInner
    {
        private bool _isResultOk;
        /// <summary>
        /// Both DateTime fields hold DateTime.MinValue until a caller sets them.
        /// </summary>
        private DateTime _calculationOnDate;
        private DateTime _dateCreated;
        /// <summary>
        /// Starts empty rather than null; CultureName and Route have no initializer and start null.
        /// </summary>
        private string _sourceConsId = String.Empty;
        private string _cultureName;
        private RouteConsLight _route;
        /// <summary>
        /// A capacity of 2 only presizes the list; it does not limit how many country results can
        /// be added.
        /// </summary>
        private List<CountryResultSharp> _countryResults = new List<CountryResultSharp>(2);
        private List<NotificationItemSharp> _calcNotification = new List<NotificationItemSharp>();
        /// <summary>
        /// Defaults to DirectRoute until a caller assigns another reason.
        /// </summary>
        private ReasonCalculationEnum _reasonCalculations = ReasonCalculationEnum.DirectRoute;
        /// <summary>
        /// Starts at 1, not 0, so an untouched result reports a single group.
        /// </summary>
        private int _groupCount = 1;
        /// <summary>
        /// A new CostValueSharp is created here so callers can fill or accumulate into Tariff
        /// without creating one first.
        /// </summary>
        private CostValueSharp _tariff = new CostValueSharp();
        private int _travelTime;
        private float _cargoWeight;
        /// <summary>
        /// CalcCount and MaximumCalcCount both start at 0, and nothing in this class keeps
        /// CalcCount within MaximumCalcCount.
        /// </summary>
        private int _calcCount;
        private int _maxCalcCount;

        public bool IsResultOk
        {
            get
            {
                return _isResultOk;
            }
            set
            {
                _isResultOk = value;
            }
        }

        public DateTime CalculationOnDate
        {
            get
            {
                return _calculationOnDate;
            }
            set
            {
                _calculationOnDate = value;
            }
        }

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

        public string SourceConsId
        {
            get
            {
                return _sourceConsId;
            }
            set
            {
                _sourceConsId = value;
            }
        }

        public string CultureName
        {
            get
            {
                return _cultureName;
            }
            set
            {
                _cultureName = value;
            }
        }

        public RouteConsLight Route
        {
            get
            {
                return _route;
            }
            set
            {
                _route = value;
            }
        }

        public List<CountryResultSharp> CountryResults
        {
            get
            {
                return _countryResults;
            }
            set
            {
                _countryResults = value;
            }
        }

        public List<NotificationItemSharp> CalcNotifications
        {
            get
            {
                return _calcNotification;
            }
            set
            {
                _calcNotification = value;
            }
        }

        public ReasonCalculationEnum ReasonCalculation
        {
            get
            {
                return _reasonCalculations;
            }
            set
            {
                _reasonCalculations = value;
            }
        }

        public int GroupCount
        {
            get
            {
                return _groupCount;
            }
            set
            {
                _groupCount = value;
            }
        }

        public CostValueSharp Tariff
        {
            get
            {
                return _tariff;
            }
            set
            {
                _tariff = value;
            }
        }

        public int TravelTime
        {
            get
            {
                return _travelTime;
            }
            set
            {
                _travelTime = value;
            }
        }

        public float CargoWeight
        {
            get
            {
                return _cargoWeight;
            }
            set
            {
                _cargoWeight = value;
            }
        }

        public int CalcCount
        {
            get
            {
                return _calcCount;
            }
            set
            {
                _calcCount = value;
            }
        }

        public int MaximumCalcCount
        {
            get
            {
                return _maxCalcCount;
            }
            set
            {
                _maxCalcCount = value;
            }
        }
    }
}

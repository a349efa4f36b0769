using System;
using System.Collections.Generic;
using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
    /// <summary>
    /// Класс описывает результаты расчета расходов для получения потребителем услуг перевозки.
    /// </summary>
    public class ConsCalcResultSharp
    {
        // Маршрут перевозки поставщика услуг
        private string _sourceConsId = string.Empty;

        // Стоимость перевозки
        private List<CountryResultSharp> _countryResults = new List<CountryResultSharp>(2);

        // Дата на которую проведен расчет
        private DateTime _calculationOnDate;

        // Нотификация расчета
        private List<NotificationItemSharp> _calcNotification = new List<NotificationItemSharp>();

        // Дата создания
        private DateTime _dateCreated;

        // Описание решений
        private ReasonCalculationEnum _reasonCalculations = ReasonCalculationEnum.DirectRoute;

        // Имя культуры.
        private string _cultureName;

        // Описание результата.
        private RouteConsSharp _route;

        // Итоговый тариф
        private CostValueSharp _tariff = new CostValueSharp();

        // Итоговое время в пути
        private int _travelTime;

        // Вес груза
        private float _cargoWeight;

        // Используемое количество расчетов
        private int _calcCount;

        // Максимальное число расчетов
        private int _maxCalcCount;

        /// <summary>
        /// Дата на которую проведен расчет.
        /// </summary>
        public DateTime CalculationOnDate
        {
            // Every setter is internal, so this object is filled only inside the assembly and is
            // read-only to callers.
            get
            {
                return _calculationOnDate;
            }
            internal set
            {
                _calculationOnDate = value;
            }
        }

        /// <summary>
        /// Время создания.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return _dateCreated;
            }
            
            internal set
            {
                _dateCreated = value;
            }
        }

        /// <summary>
        /// Описание маршрута перевозки.
        /// </summary>
        public RouteConsSharp Route
        {
            // Route stays null until assigned; nothing in this class creates it.
            get
            {
                return _route;
            }
            
            internal set
            {
                _route = value;
            }
        }

        /// <summary>
        ///  Результат расчета по странам.
        /// </summary>
        public List<CountryResultSharp> CountryResults
        {
            // The initial capacity of two only presizes the list; more country results can still
            // be added.
            get
            {
                return _countryResults;
            }
            
            internal set
            {
                _countryResults = value;
            }
        }

        /// <summary>
        ///  Нотификация расчета.
        /// </summary>
        public List<NotificationItemSharp> CalcNotifications
        {
            // Notifications start as an empty list, so callers can enumerate without a null check
            // unless null is assigned.
            get
            {
                return _calcNotification;
            }
            
            internal set
            {
                _calcNotification = value;
            }
        }

        /// <summary>
        /// Описание решений.
        /// </summary>
        public ReasonCalculationEnum ReasonCalculation
        {
            // Defaults to DirectRoute when no reason is assigned.
            get
            {
                return _reasonCalculations;
            }
            
            internal set
            {
                _reasonCalculations = value;
            }
        }

        /// <summary>
        /// Итоговый тариф.
        /// </summary>
        public CostValueSharp Tariff
        {
            // Starts as an empty cost with currency code 0; check IsEmpty before using the sums.
            get
            {
                return _tariff;
            }

            internal set
            {
                _tariff = value;
            }
        }

        /// <summary>
        /// Итоговое время в пути.
        /// </summary>
        public int TravelTime
        {
            get
            {
                return _travelTime;
            }

            internal set
            {
                _travelTime = value;
            }
        }

        /// <summary>
        /// Вес груза.
        /// </summary>
        public float CargoWeight
        {
            // Stored as float, so the weight keeps only about seven significant digits.
            get
            {
                return _cargoWeight;
            }

            internal set
            {
                _cargoWeight = value;
            }
        }

        /// <summary>
        /// Используемое количество расчетов.
        /// </summary>
        public int CalcCount
        {
            // CalcCount and MaximumCalcCount stay zero if never assigned.
            get
            {
                return _calcCount;
            }

            internal set
            {
                _calcCount = value;
            }
        }

        /// <summary>
        /// Получить максимальное число расчетов.
        /// </summary>
        public int MaximumCalcCount
        {
            get
            {
                return _maxCalcCount;
            }

            internal set
            {
                _maxCalcCount = value;
            }
        }
    }
}

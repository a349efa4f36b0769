using System;
using System.Collections.Generic;
using System.Linq;


namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета стоимости перевоски через станции страны.
    /// </summary>
    public class CountryResultSharp
    {

        /// <summary>
        /// Код страны.
        /// </summary>
        public Int32 CountryCode { get; internal set; }

        /// <summary>
        /// Наименование страны.
        /// </summary>
        public String CountryName { get; internal set; }

        /// <summary>
        /// Компонентные единицы.
        /// </summary>
        public List<CountryUnitSharp> CountryUnits { get; internal set; }

        /// <summary>
        /// Итоговый тариф.
        /// </summary>
        public CostValueSharp Tariff { get; internal set; }

        /// <summary>
        /// Получить время в пути.
        /// </summary>
        public Int32 GetTravelTime() { return GetTravelTime(ReasonCalculationEnum.All); }

       /// <summary>
        /// Получить протяженность маршрута.
        /// </summary>
        public Int32 GetRouteLength() { return GetRouteLength(ReasonCalculationEnum.All); }
        
        
        /// <summary>
        /// Получить протяженность маршрута.
        /// </summary>
        /// <param name="reasonCalculation">Причина решения.</param>
        /// <returns>Протяженность маршрута.</returns>
        private Int32 GetRouteLength(ReasonCalculationEnum reasonCalculation)
        {
            // Sums units whose reason bits are all contained in the filter; a unit with reason 0
            // always matches. With All and lengths 120 and 80 the result is 200. CountryUnits must
            // not be null, and int Sum throws OverflowException on overflow.
            return CountryUnits.Where(p => reasonCalculation.HasFlag(p.ReasonCalculation)).Sum(p => p.RouteLength);
        }

        /// <summary>
        /// Получить время в пути.
        /// </summary>
        /// <param name="reasonCalculation">Причина решения.</param>
        /// <returns>Время в пути.</returns>
        private Int32 GetTravelTime(ReasonCalculationEnum reasonCalculation)
        {
            // Takes the largest unit time, not the sum: times 3 and 5 give 5. At least one unit
            // must match, because Max over an empty sequence throws.
            return CountryUnits.Where(p => reasonCalculation.HasFlag(p.ReasonCalculation)).Max(p => p.TravelTime);
        }
    }
}

/*
 * Result for one country: its code, name, tariff and the country units that make it up. Travel
 * time and route length are computed on demand from the units whose reason code fits a flag mask.
 * The public forms pass the All value as that mask. Units are also read through a null-safe index
 * getter and count.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("15ed368a-7938-44d3-9e78-39f08fcddc56")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CountryResultCom : ICountryResultCom
    {
        public int CountryCode { get; internal set; } 

        public string CountryName { get; internal set; }

        public CountryUnitCom[] CountryUnits { get; internal set; }

        public CostValueCom Tariff { get; internal set; }


        public int GetTravelTime()
        {
            return GetTravelTime(ReasonCalculationEnum.All);
        }

        public int GetRouteLength()
        {
            return GetRouteLength(ReasonCalculationEnum.All);
        }

        public CountryUnitCom GetCountryUnitByIdx(int index)
        {
            if (CountryUnits == null || index < 0 || index >= CountryUnits.Length)
            {
                return null;
            }
            return CountryUnits[index];
        }

        public int GetCountryUnitCount()
        {
            if (CountryUnits == null)
            {
                return 0;
            }
            return CountryUnits.Length;
        }

        #region Приватные методы

        /// <summary>
        /// Keeps the units whose reason code, cast to the flag enum, has all its bits inside the
        /// mask, then takes the largest travel time. A reason code of 0 always passes, since
        /// HasFlag of zero is true. DefaultIfEmpty makes a null or fully filtered list give 0; for
        /// example, times 4 and 6 give 6.
        /// </summary>
        private int GetTravelTime(ReasonCalculationEnum reasonCalculation)
        {
            return (CountryUnits ?? new CountryUnitCom[0]).
                Where(p => reasonCalculation.HasFlag((ReasonCalculationEnum)p.ReasonCalculation)).
                Select(p => p.TravelTime).DefaultIfEmpty().Max();
        }

        /// <summary>
        /// Uses the same filter, but adds route lengths instead of taking the largest. For example,
        /// 300 and 200 give 500, and no matching units give 0.
        /// </summary>
        private int GetRouteLength(ReasonCalculationEnum reasonCalculation)
        {
            return (CountryUnits ?? new CountryUnitCom[0]).
                Where(p => reasonCalculation.HasFlag((ReasonCalculationEnum)p.ReasonCalculation)).
                Sum(p => p.RouteLength);
        }

        #endregion
    }
}

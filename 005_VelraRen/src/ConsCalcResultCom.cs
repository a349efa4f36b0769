/*
 * Read-only calculation result holding the date, route, per-country results, notifications, reason
 * code, overall tariff, travel time, cargo weight, and the current and maximum calculation counts.
 * Properties are filled only inside the assembly. The two arrays are read through index getters
 * and counts that treat a null array as empty.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("ae78cec6-2ead-48a9-b8b8-8683261746d1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ConsCalcResultCom : IConsCalcResultCom
    {
        public System.DateTime OnDate { get; internal set; }

        public RouteConsCom RouteCons { get; internal set; }

        public CountryResultCom[] CountryResults { get; internal set; }

        public CalcNotificationItemCom[] CalcNotification { get; internal set; }

        public int ReasonCalculation { get; internal set; }

        public CostValueCom Tariff { get; internal set; }

        public int TravelTime { get; internal set; }

        public float CargoWeight { get; internal set; }

        public int CalcCount { get; internal set; }

        public int MaximumCalcCount { get; internal set; }

        
        /// <summary>
        /// Returns null for a null array or for an index outside 0 to count minus one, so loop up
        /// to GetCountryResultCount.
        /// </summary>
        public CountryResultCom GetCountryResultByIdx(int index)
        {
            if (CountryResults == null || index < 0 || index >= CountryResults.Length)
            {
                return null;
            }
            return CountryResults[index];
        }

       
        public int GetCountryResultCount()
        {
            if (CountryResults == null)
            {
                return 0;
            }
            return CountryResults.Length;
        }

       
        /// <summary>
        /// Same contract as the country getter: a null array or a bad index gives null rather than
        /// an exception.
        /// </summary>
        public CalcNotificationItemCom GetCalcNotificationByIdx(int index)
        {
            if (CalcNotification == null || index < 0 || index >= CalcNotification.Length)
            {
                return null;
            }
            return CalcNotification[index];
        }

       
        public int GetCalcNotificationCount()
        {
            if (CalcNotification == null)
            {
                return 0;
            }
            return CalcNotification.Length;
        }
    }
}

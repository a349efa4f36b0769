/*
 * Per-country part of a calculation on the LogUnitResultCom base, carrying a reason code, country,
 * post type, transport kind, route length, station codes, tariff, travel time, VAT percentage and
 * a calculated flag.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("83d21491-5941-429a-a8c3-316104e789f6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CountryUnitCom : LogUnitResultCom, ICountryUnitCom
    {
        /// <summary>
        /// CountryResultCom casts this code to ReasonCalculationEnum and matches it as flags when
        /// totalling travel time and route length.
        /// </summary>
        public int ReasonCalculation { get; internal set; }

        public int CountryCode { get; internal set; }

        public string CountryName { get; internal set; }

        public int PostType { get; internal set; }

        public int TransportationKind { get;  internal set; }

        public int RouteLength { get; internal set; }

        public int StationFromEsr { get; internal set; }

        public int StationToEsr { get; internal set; }

        public CostValueCom Tariff { get; internal set; }

        public int TravelTime { get; internal set; }

        public float VatPercentage { get; internal set; }

        public bool IsCalculated { get; internal set; }
    }
}

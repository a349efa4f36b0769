using System;
using System.Collections.Generic;
using TMCalcExtended.LightObj;

namespace TMCalcExtended
{
    /// <summary>
    /// Результат расчета отправки (по образцу LordaLia.Tariff.TariffProviderContracts.ConsCalcResult)
    /// </summary>
    internal class ConsCalcResult
    {
        /// <summary>
        /// Unlike the contract class, these properties have no declared defaults. Numbers start at
        /// 0, and strings and Route start as null.
        /// </summary>
        public bool IsResultOk { get; set; }
        public DateTime CalculationOnDate { get; set; }
        public DateTime DateCreated { get; set; }
        public string SourceConsId { get; set; }
        public float CargoWeight { get; set; }
        /// <summary>
        /// Initialized here so results built in code never expose a null list. Nothing stops a
        /// caller assigning null.
        /// </summary>
        public List<CountryResult> CountryResults { get; set; } = new List<CountryResult>();
        public int GroupCount { get; set; }
        public ReasonCalculationEnum ReasonCalculation { get; set; }
        public RouteConsLight Route { get; set; }
        public CostValue Tariff { get; set; } = new CostValue();
        public int TravelTime { get; set; }
        public int CalcCount { get; set; }
        /// <summary>
        /// DateCreated and MaximumCalcCount have no counterpart in the contract class, so copying
        /// to it leaves them behind.
        /// </summary>
        public int MaximumCalcCount { get; set; }
        /// <summary>
        /// Get-only: the holder cannot be replaced, only its list filled.
        /// </summary>
        public CalcNotification CalcNotification { get; } = new CalcNotification();
    }

    internal class CalcNotification
    {
        public List<Result.NotificationItem> Notifications { get; } = new List<Result.NotificationItem>();
    }

    internal class CountryResult
    {
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public CostValue Tariff { get; set; } = new CostValue();
        public List<CountryUnit> CountryUnits { get; set; } = new List<CountryUnit>();
    }

    internal class LogUnitResult
    {
        public string DocumentLink { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public FormViewEnum FormView { get; set; }
        /// <summary>
        /// Get-only here, while the contract class has a setter. Mapping code must add children
        /// rather than assign a list.
        /// </summary>
        public List<LogUnitResult> Childs { get; } = new List<LogUnitResult>();
    }

    internal class CountryUnit : LogUnitResult
    {
        public ReasonCalculationEnum ReasonCalculation { get; set; }
        public int GroupIndex { get; set; }
        public int TravelTime { get; set; }
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public PostsTypeEnum PostsType { get; set; }
        public TransportationKindEnum TransportationKind { get; set; }
        /// <summary>
        /// An enum here but an int in the contract, so mapping needs a cast. The default is the
        /// enum's zero value, not 99.
        /// </summary>
        public NormDocEnum NormDoc { get; set; }
        public int RouteLength { get; set; }
        public int StationFromId { get; set; }
        public int StationToId { get; set; }
        /// <summary>
        /// Defaults to 0 here, whereas the contract class starts with NaN.
        /// </summary>
        public float VatPercentage { get; set; }
        public CostValue Tariff { get; set; } = new CostValue();
    }

    internal class TariffResult : LogUnitResult
    {
        public CostValue Tariff { get; set; } = new CostValue();
        /// <summary>
        /// Null by default, unlike the contract's (0, 0, "") tuple, so check for null before
        /// mapping.
        /// </summary>
        public Tuple<MeasureUnitEnum, MeasureUnitEnum, string> Measure { get; set; }
        public CostValue TariffUnit { get; set; } = new CostValue();
    }

    internal class TariffUnitResult : TariffResult
    {
        public string Schema { get; set; }
        public string SubSchema { get; set; }
        public string SchemaName { get; set; }
        public NormDocEnum Base4Calculate { get; set; }
        public SpecialRateEnum SpecialRate { get; set; }
        public int WagonGroupID { get; set; }
        public int WagonCount { get; set; }
        public int ContainerCount { get; set; }
        public double WagonWeightCalc { get; set; }
        public double WagonCargoWeight { get; set; }
        public Tuple<int, decimal> BasicTariff { get; set; }
    }

    internal class TariffUnitBasic : LogUnitResult
    {
        public string Name { get; set; }
        public Tuple<MeasureUnitEnum, MeasureUnitEnum, string> Measure { get; set; }
        public Tuple<int, decimal> TariffBasic { get; set; }
        public string Formula { get; set; }
    }

    internal abstract class CoeffBase : LogUnitResult
    {
        public string Name { get; set; }
        public string Formula { get; set; }
        public CoeffTypeEnum CoeffType { get; set; }
        public int CodeTariff { get; set; }
        public string ExclusiveTariffCode { get; set; }
        public MathOperationEnum MathOperation { get; set; }
        public decimal CurrencyRate { get; set; }
        public Tuple<MeasureUnitEnum, MeasureUnitEnum, string> Measure { get; set; }
    }

    internal class CoeffUnit : CoeffBase
    {
        /// <summary>
        /// All four values start null here. The contract class creates them eagerly.
        /// </summary>
        public CostValue Value { get; set; }
        public CostValue ValueUnit { get; set; }
        public CostValue OriginalValue { get; set; }
        public CostValue OriginalValueUnit { get; set; }
    }

    internal class CoeffValueUnit : CoeffBase
    {
        public decimal CoeffValue { get; set; }
        public Tuple<int, decimal> SumBefore { get; set; }
        public Tuple<int, decimal> SumAfter { get; set; }
        public int Round { get; set; }
    }

    /// <summary>
    /// Round starts at -1 for the parameterless constructor. The other constructor runs that
    /// initializer first and then overwrites Round with its argument.
    /// </summary>
    internal class CostValue
    {
        public CostValue()
        {
        }

        public CostValue(int currencyId, int round, decimal cost, decimal vat, decimal costVat)
        {
            CurrencyId = currencyId;
            Round = round;
            Cost = cost;
            Vat = vat;
            CostVat = costVat;
        }

        public int CurrencyId { get; set; }
        public int Round { get; set; } = -1;
        public decimal Cost { get; set; }
        public decimal Vat { get; set; }
        public decimal CostVat { get; set; }
    }
}

namespace TMCalcExtended.Result
{
    /// <summary>
    /// Kept in its own namespace; other code refers to it as Result.NotificationItem.
    /// </summary>
    internal class NotificationItem
    {
        public NotificationCategoryEnum Category { get; set; }
        public string MessageCode { get; set; }
        public string MessageText { get; set; }
        public string Description { get; set; }
        public string Justification { get; set; }
    }
}

/*
 * Defines the result tree returned for one consignment calculation. ConsCalcResult holds the
 * request context, overall Tariff, travel time, cargo weight, notifications and a list of
 * CountryResult entries. Each CountryResult holds CountryUnit nodes. CountryUnit derives from
 * LogUnitResult, a recursive log node whose Childs list can hold any of the subtypes defined here.
 * Those subtypes are declared as known types so DataContractSerializer can write and read them
 * through base-typed references. Money amounts are CostValue objects, and several before and after
 * sums are Tuple<int, decimal> pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    /// <summary>
    /// Nested lists and CostValue members start non-null only for results built in code.
    /// Deserialized results skip those initializers and can hold null where the message omits a
    /// member.
    /// </summary>
    [DataContract]
    public class ConsCalcResult
    {
        /// <summary>
        /// A stored flag that is not derived from CalcNotifications, Tariff or CountryResults.
        /// Whoever fills the result must set it.
        /// </summary>
        [DataMember]
        public bool IsResaltOk { get; set; }

        string _providerInfo = string.Empty;
        [DataMember]
        public string ProviderInfo
        {
            get { return _providerInfo; }
            set { _providerInfo = value; }
        }

        DateTime _calculationOnDate;
        [DataMember]
        public DateTime CalculationOnDate
        {
            get { return _calculationOnDate; }
            set { _calculationOnDate = value; }
        }

        string _sourceConsId = string.Empty;
        [DataMember]
        public string SourceConsId
        {
            get { return _sourceConsId; }
            set { _sourceConsId = value; }
        }

        string _cultureName;
        [DataMember]
        public string CultureName
        {
            get { return _cultureName; }
            set { _cultureName = value; }
        }

        RouteCons _route;
        [DataMember]
        public RouteCons Route
        {
            get { return _route; }
            set { _route = value; }
        }

        /// <summary>
        /// The capacity of 2 only presizes the list. The list still grows to any number of country
        /// entries.
        /// </summary>
        List<CountryResult> _countryResults = new List<CountryResult>(2);
        [DataMember]
        public List<CountryResult> CountryResults
        {
            get { return _countryResults; }
            set { _countryResults = value; }
        }

        List<NotificationItem> _calcNotification = new List<NotificationItem>();
        [DataMember]
        public List<NotificationItem> CalcNotifications
        {
            get { return _calcNotification; }
            set { _calcNotification = value; }
        }

        /// <summary>
        /// Starts as DirectRoute. CountryUnit has its own ReasonCalculation with the same default,
        /// and nothing here keeps the two in step.
        /// </summary>
        ReasonCalculationEnum _reasonCalculations = ReasonCalculationEnum.DirectRoute;
        [DataMember]
        public ReasonCalculationEnum ReasonCalculation
        {
            get { return _reasonCalculations; }
            set { _reasonCalculations = value; }
        }

        /// <summary>
        /// Starts at 1 rather than 0 for results built in code.
        /// </summary>
        int _groupCount = 1;
        [DataMember]
        public int GroupCount
        {
            get { return _groupCount; }
            set { _groupCount = value; }
        }

        CostValue _tariff = new CostValue();
        [DataMember]
        public CostValue Tariff
        {
            get { return _tariff; }
            set { _tariff = value; }
        }

        /// <summary>
        /// Stored independently. CountryResult.GetTravelTime computes a per-country figure from
        /// units, and nothing in this class copies that figure here.
        /// </summary>
        int _travelTime;
        [DataMember]
        public int  TravelTime
        {
            get { return _travelTime; }
            set { _travelTime = value; }
        }

        float _cargoWeight;
        [DataMember]
        public float CargoWeight
        {
            get { return _cargoWeight; }
            set { _cargoWeight = value; }
        }

        int _calcCount;
        [DataMember]
        public int CalcCount
        {
            get { return _calcCount; }
            set { _calcCount = value; }
        }
    }

    /// <summary>
    /// One entry of ConsCalcResult.CountryResults. It holds a country id and name, the country's
    /// CostValue tariff and the CountryUnit nodes that make up the figure.
    /// </summary>
    [DataContract]
    public class CountryResult
    {
        /// <summary>
        /// Presized for one unit. It still grows as units are added.
        /// </summary>
        List<CountryUnit> _countryUnits = new List<CountryUnit>(1);
        [DataMember]
        public List<CountryUnit> CountryUnits
        {
            get { return _countryUnits; }
            set { _countryUnits = value; }
        }

        int _countryId;
        [DataMember]
        public int CountryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        string _countryName;
        [DataMember]
        public string CountryName
        {
            get { return _countryName; }
            set { _countryName = value; }
        }

        CostValue _tariff = new CostValue();
        [DataMember]
        public CostValue Tariff
        {
            get { return _tariff; }
            set { _tariff = value; }
        }

        /// <summary>
        /// Returns the largest TravelTime among CountryUnits. For units of 3 and 5 it returns 5. An
        /// empty list gives 0, because DefaultIfEmpty supplies default(int) before Max. If
        /// CountryUnits is null, as after deserializing a message without it, Select throws
        /// ArgumentNullException.
        /// </summary>
        public int GetTravelTime()
        {
            return _countryUnits.Select(p => p.TravelTime).DefaultIfEmpty().Max();
        }
        
    }

    /// <summary>
    /// These KnownType entries let DataContractSerializer accept each listed subclass wherever
    /// LogUnitResult is the declared type, chiefly in Childs. A new concrete subclass placed into
    /// the tree has to be listed here, or serializing it fails.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CountryUnit))]
    [KnownType(typeof(TariffResult))]
    [KnownType(typeof(TariffUnitResult))]
    [KnownType(typeof(TariffUnitBasic))]
    [KnownType(typeof(CoeffValueUnit))]
    [KnownType(typeof(CoeffUnit))]
    public class LogUnitResult
    {
        string _documentLink = string.Empty;
        [DataMember]
        public string DocumentLink
        {
            get { return _documentLink; }
            set { _documentLink = value; }
        }

        string _comment = string.Empty;
        [DataMember]
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        /// <summary>
        /// Defaults to All for nodes built in code.
        /// </summary>
        FormViewEnum _formView = FormViewEnum.All;
        [DataMember]
        public FormViewEnum FormView
        {
            get { return _formView; }
            set { _formView = value; }
        }

        /// <summary>
        /// Makes the log recursive. Each node can hold child nodes of any known subtype, so a
        /// CountryUnit can head a tree of tariff and coefficient entries.
        /// </summary>
        List<LogUnitResult> _childs = new List<LogUnitResult>();
        [DataMember]
        public List<LogUnitResult> Childs
        {
            get { return _childs; }
            set { _childs = value; }
        }

    }

    /// <summary>
    /// Root node of a country's log tree. It carries route data such as stations, length, posts
    /// type and transportation kind, plus group index, travel time, VAT percentage and the unit's
    /// CostValue tariff.
    /// </summary>
    [DataContract]
    public class CountryUnit : LogUnitResult
    {
        ReasonCalculationEnum _reasonCalculation = ReasonCalculationEnum.DirectRoute;
        [DataMember]
        public ReasonCalculationEnum ReasonCalculation
        {
            get { return _reasonCalculation; }
            set { _reasonCalculation = value; }
        }

        int _groupIndex;
        [DataMember]
        public int GroupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }

        int _travelTime;
        [DataMember]
        public int TravelTime
        {
            get { return _travelTime; }
            set { _travelTime = value; }
        }

        int _countryId;
        [DataMember]
        public int CountryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        string _countryName = string.Empty;
        [DataMember]
        public string CountryName
        {
            get { return _countryName; }
            set { _countryName = value; }
        }

        PostsTypeEnum _postsType = PostsTypeEnum.PostInternal;
        [DataMember]
        public PostsTypeEnum PostsType
        {
            get { return _postsType; }
            set { _postsType = value; }
        }

        TransportationKindEnum _transportationKind = TransportationKindEnum.Normal;
        [DataMember]
        public TransportationKindEnum TransportationKind
        {
            get { return _transportationKind; }
            set { _transportationKind = value; }
        }

        /// <summary>
        /// Starts at 99 rather than 0 for units built in code. A deserialized unit without this
        /// member holds 0.
        /// </summary>
        int _normDoc = 99;
        [DataMember]
        public int NormDoc
        {
            get { return _normDoc; }
            set { _normDoc = value; }
        }

        int _routeLength;
        [DataMember]
        public int RouteLength
        {
            get { return _routeLength; }
            set { _routeLength = value; }
        }

        int _stationFromId;
        [DataMember]
        public int  StationFromId
        {
            get { return _stationFromId; }
            set { _stationFromId = value; }
        }

        int _stationToId;
        [DataMember]
        public int StationToId
        {
            get { return _stationToId; }
            set { _stationToId = value; }
        }

        /// <summary>
        /// NaN marks the percentage as not set. Any comparison with NaN is false, even NaN == NaN,
        /// so test it with float.IsNaN.
        /// </summary>
        float _vatPercentage = float.NaN;
        [DataMember]
        public float VatPercentage
        {
            get { return _vatPercentage; }
            set { _vatPercentage = value; }
        }

        CostValue _tariff = new CostValue();
        [DataMember]
        public CostValue Tariff
        {
            get { return _tariff; }
            set { _tariff = value; }
        }
    }

    /// <summary>
    /// Log node for a tariff figure: a total CostValue, a Measure triple and a per-unit CostValue.
    /// </summary>
    [DataContract]
    public class TariffResult : LogUnitResult
    {
        CostValue _tariff = new CostValue();
        [DataMember]
        public CostValue Tariff
        {
            get { return _tariff; }
            set { _tariff = value; }
        }

        /// <summary>
        /// Defaults to (0, 0, ""). Tuple items are read-only, so changing the measure means
        /// assigning a new tuple.
        /// </summary>
        Tuple<int, int, string> _measure = new Tuple<int, int, string>(0, 0, string.Empty);
        [DataMember]
        public Tuple<int, int, string> Measure
        {
            get { return _measure; }
            set { _measure = value; }
        }

        CostValue _tariffUnit = new CostValue();
        [DataMember]
        public CostValue TariffUnit
        {
            get { return _tariffUnit; }
            set { _tariffUnit = value; }
        }
    }

    /// <summary>
    /// Derives from TariffResult, so it inherits Tariff, Measure, TariffUnit and the log-node
    /// members. It adds scheme strings, wagon and container counts, weights and a BasicTariff pair.
    /// </summary>
    [DataContract]
    public class TariffUnitResult : TariffResult
    {
        string _schema = string.Empty;
        [DataMember]
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        string _subSchema = string.Empty;
        [DataMember]
        public string SubSchema
        {
            get { return _subSchema; }
            set { _subSchema = value; }
        }

        string _schemaName = string.Empty;
        [DataMember]
        public string SchemaName
        {
            get { return _schemaName; }
            set { _schemaName = value; }
        }

        /// <summary>
        /// Base4Calculate starts at 99 and WagonGroupID at 1 for code-built nodes. Both become 0
        /// when deserialized without these members.
        /// </summary>
        int _base4Calculate = 99;
        [DataMember]
        public int Base4Calculate
        {
            get { return _base4Calculate; }
            set { _base4Calculate = value; }
        }

        int _specialRate;
        [DataMember]
        public int SpecialRate
        {
            get { return _specialRate; }
            set { _specialRate = value; }
        }

        int _wagonGroupID = 1;
        [DataMember]
        public int WagonGroupID
        {
            get { return _wagonGroupID; }
            set { _wagonGroupID = value; }
        }

        int _wagonCount;
        [DataMember]
        public int WagonCount
        {
            get { return _wagonCount; }
            set { _wagonCount = value; }
        }

        int _containerCount;
        [DataMember]
        public int ContainerCount
        {
            get { return _containerCount; }
            set { _containerCount = value; }
        }

        /// <summary>
        /// These weights are double, while Box and Cargo keep weights as float, so values copied
        /// between them widen or narrow.
        /// </summary>
        double _wagonWeightCalc;
        [DataMember]
        public double WagonWeightCalc
        {
            get { return _wagonWeightCalc; }
            set { _wagonWeightCalc = value; }
        }

        double _wagonCargoWeight;
        [DataMember]
        public double WagonCargoWeight
        {
            get { return _wagonCargoWeight; }
            set { _wagonCargoWeight = value; }
        }

        /// <summary>
        /// Defaults to (0, 0). The int literal 0 converts implicitly to decimal for the second
        /// item.
        /// </summary>
        Tuple<int, decimal> _basicTariff = new Tuple<int, decimal>(0, 0);
        [DataMember]
        public Tuple<int, decimal> BasicTariff
        {
            get { return _basicTariff; }
            set { _basicTariff = value; }
        }
    }

    /// <summary>
    /// Log node for a basic tariff entry: a name, a Measure triple, an int and decimal tariff pair
    /// and a formula string.
    /// </summary>
    [DataContract]
    public class TariffUnitBasic : LogUnitResult
    {
        string _name = string.Empty;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        Tuple<int, int, string> _measure = new Tuple<int, int, string>(0, 0, string.Empty);
        [DataMember]
        public Tuple<int, int, string> Measure
        {
            get { return _measure; }
            set { _measure = value; }
        }

        Tuple<int, decimal> _tariffBasic = new Tuple<int, decimal>(0, 0);
        [DataMember]
        public Tuple<int, decimal> TariffBasic
        {
            get { return _tariffBasic; }
            set { _tariffBasic = value; }
        }

        string _formula = string.Empty;
        [DataMember]
        public string Formula
        {
            get { return _formula; }
            set { _formula = value; }
        }
    }

    /// <summary>
    /// Coefficient node holding a decimal coefficient with the sums before and after it was
    /// applied, each an int and decimal pair, plus a Round value.
    /// </summary>
    [DataContract]
    public class CoeffValueUnit : CoeffBase
    {
        private decimal _coeffValue;
        [DataMember]
        public decimal CoeffValue
        {
            get { return _coeffValue; }
            set { _coeffValue = value; }
        }

        Tuple<int, decimal> _sumBefore = new Tuple<int, decimal>(0, 0);
        [DataMember]
        public Tuple<int, decimal> SumBefore
        {
            get { return _sumBefore; }
            set { _sumBefore = value; }
        }

        Tuple<int, decimal> _sumAfter = new Tuple<int, decimal>(0, 0);
        [DataMember]
        public Tuple<int,decimal> SumAfter
        {
            get { return _sumAfter; }
            set { _sumAfter = value; }
        }

        /// <summary>
        /// Starts at -1, the same default CostValue.Round uses.
        /// </summary>
        int _round = -1;
        [DataMember]
        public int Round
        {
            get { return _round; }
            set { _round = value; }

        }

    }

    /// <summary>
    /// Coefficient node whose amounts are CostValue objects. It holds current and original values,
    /// each as a total and per unit.
    /// </summary>
    [DataContract]
    public class CoeffUnit : CoeffBase
    {
        CostValue _value = new CostValue();
        [DataMember]
        public CostValue Value
        {
            get { return _value; }
            set { _value = value; }
        }

        CostValue _valueUnit = new CostValue();
        [DataMember]
        public CostValue ValueUnit
        {
            get { return _valueUnit; }
            set { _valueUnit = value; }
        }

        CostValue _originalValue = new CostValue();
        [DataMember]
        public CostValue OriginalValue
        {
            get { return _originalValue; }
            set { _originalValue = value; }
        }

        CostValue _originalValueUnit = new CostValue();
        [DataMember]
        public CostValue OriginalValueUnit
        {
            get { return _originalValueUnit; }
            set { _originalValueUnit = value; }
        }
    }

    /// <summary>
    /// Shared members of both coefficient nodes. Because it is abstract, only CoeffValueUnit or
    /// CoeffUnit objects can appear in the tree, and those two are the ones listed as known types.
    /// </summary>
    [DataContract]
    public abstract class CoeffBase: LogUnitResult
    {
        string _name = string.Empty;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        string _formula = string.Empty;
        [DataMember]
        public string Formula
        {
            get { return _formula; }
            set { _formula = value; }
        }

        int _coeffType;
        [DataMember]
        public int CoeffType
        {
            get { return _coeffType; }
            set { _coeffType = value; }
        }

        int _codeTariff;
        [DataMember]
        public int CodeTariff
        {
            get { return _codeTariff; }
            set { _codeTariff = value; }
        }

        string _exclusiveTariffCode = string.Empty;
        [DataMember]
        public string ExclusiveTariffCode
        {
            get { return _exclusiveTariffCode; }
            set { _exclusiveTariffCode = value; }
        }

        int _mathOperation;
        [DataMember]
        public int MathOperation
        {
            get { return _mathOperation; }
            set { _mathOperation = value; }
        }

        decimal _currencyRate;
        [DataMember]
        public decimal CurrencyRate
        {
            get { return _currencyRate; }
            set { _currencyRate = value; }
        }

        Tuple<int, int, string> _measure = new Tuple<int, int, string>(0, 0, string.Empty);
        [DataMember]
        public Tuple<int, int, string> Measure
        {
            get { return _measure; }
            set { _measure = value; }
        }
    }

}

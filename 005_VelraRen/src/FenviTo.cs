/*
 * Holds serializable data types for rolling stock and a COM-visible builder that turns a
 * consolidated tariff calculation result into an indented plain-text report. OversizeLight stores
 * four integer oversize degrees, and a record whose degrees are all zero counts as not oversized.
 * WagonLight adds wagon-specific data on top of BoxBaseLight, including two separate oversize
 * records. LogBuilder maps each result-unit runtime type to a formatter in its constructor.
 * BuildLog writes the summary and per-country lines, then walks each country's units depth-first
 * so that the matching formatter appends that unit's lines before its children are visited. Any
 * exception during the build is caught: the text is dropped, IsOk stays false and ErrorMsg holds
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;

namespace FenviTo
{
    /// <summary>
    /// Four oversize degrees serialized through the data contract. Every degree defaults to 0,
    /// which IsOversized and ToString read as "no oversize".
    /// </summary>
    [DataContract]
    internal class OversizeLight
    {
        [DataMember]
        private int _bottom = 0;
        [DataMember]
        private int _side = 0;
        [DataMember]
        private int _top = 0;
        [DataMember]
        private int _extra = 0;

        /// <summary>
        /// Одинаковое крайнегабаритное значение?
        /// </summary>
        /// <param name="oversize1"></param>
        /// <param name="oversize2"></param>
        /// <returns></returns>
        public static bool Compaire(OversizeLight oversize1, OversizeLight oversize2)
        {
            bool flagRet = false;
            // нет значений ? 
            if (oversize1 == null && oversize2 == null)
            {
                flagRet = true;
            }
            // хоть одно отсутствует ? 
            else if (oversize1 == null || oversize2 == null)
            {
                flagRet = false;
            }
            // сравниваем
            else
            {
                // Both records are present, so they are equal only if all four degrees match. For
                // example, {1,0,2,0} against {1,0,2,3} differs only in Extra and returns false.
                flagRet = oversize1.Bottom == oversize2.Bottom && oversize1.Side == oversize2.Side && oversize1.Top == oversize2.Top && oversize1.Extra == oversize2.Extra;
            }
            return flagRet;
        }

        /// <summary>
        /// Нижнее
        /// </summary>
        public int Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                _bottom = value;
            }
        }

        /// <summary>
        /// Боковое
        /// </summary>
        public int Side
        {
            get
            {
                return _side;
            }
            set
            {
                _side = value;
            }
        }

        /// <summary>
        /// Верхнее
        /// </summary>
        public int Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
            }
        }

        /// <summary>
        /// Дополнительное
        /// </summary>
        public int Extra
        {
            get
            {
                return _extra;
            }
            set
            {
                _extra = value;
            }
        }

        /// <summary>
        /// Expects exactly four values in the order bottom, side, top, extra, which is the same
        /// order GetDegreeOversized returns, so the two round-trip. Any other length throws
        /// ArgumentException, and a null array fails on the Length read with
        /// NullReferenceException.
        /// </summary>
        public void SetOversize(int[] oversize)
        {
            if (oversize.Length != 4)
            {
                throw new ArgumentException("Invalid oversize array length!");
            }
            _bottom = oversize[0];
            _side = oversize[1];
            _top = oversize[2];
            _extra = oversize[3];
        }

        /// <summary>
        /// Zeroing all four degrees makes IsOversized false and ToString return an empty string.
        /// </summary>
        public void RemoveOversize()
        {
            _bottom = 0;
            _side = 0;
            _top = 0;
            _extra = 0;
        }

        /// <summary>
        /// Массив градусов крайнегабаритности
        /// </summary>
        /// <returns></returns>
        public int[] GetDegreeOversized()
        {
            // Builds a new array on each call, so a caller that changes it does not change this
            // object.
            return new int[] { _bottom, _side, _top, _extra };
        }
        /// <summary>
        /// Есть ли КГГ ?
        /// </summary>
        /// <returns></returns>
        public bool IsOversized()
        {
            // Any nonzero degree counts, including a negative one.
            return _bottom != 0 || _side != 0 || _top != 0 || _extra != 0;
        }

        public override string ToString()
        {
            // The degrees are joined with no separator. For example, Bottom 1, Side 0, Top 2,
            // Extra 0 gives "1020", and an all-zero record gives an empty string rather than
            // "0000".
            return IsOversized() ? string.Format("{0}{1}{2}{3}", _bottom, _side, _top, _extra) : string.Empty;
        }
    }
    /// <summary>
    /// Wagon data built on BoxBaseLight. The axle count defaults to 4, and the cargo and equipment
    /// oversize records start as separate all-zero OversizeLight objects, so neither property is
    /// null unless a caller assigns null.
    /// </summary>
    internal class WagonLight : BoxBaseLight
    {
        /// <summary>
        /// Количество сопровождающих
        /// </summary>
        [DataMember]
        private int _escortCount;
        /// <summary>
        /// Замена 
        /// </summary>
        [DataMember]
        private KeyValuePair<string, int> _substitution;
        /// <summary>
        /// Собственный вес
        /// </summary>
        [DataMember]
        private float _equipmentWeight;
        /// <summary>
        /// Назначение использования вагона
        /// </summary>
        [DataMember]
        private KeyValuePair<string, int> _purposeWagonUsing;
        [DataMember]
        private bool _wagonAdditional;

        /// <summary>
        /// Количество осей {общее, не считая локомотива}
        /// </summary>
        [DataMember]
        private int _axis = 4;
        /// <summary>
        /// Крайнегабаритность груза
        /// </summary>
        [DataMember]
        private OversizeLight _wagonOversize = new OversizeLight();
        /// <summary>
        /// Крайнегабаритность эквипировки
        /// </summary>
        [DataMember]
        private OversizeLight _equipOversize = new OversizeLight();
        /// <summary>
        /// Контейнеры
        /// </summary>
        [DataMember]
        private List<ContainerLight> _containers = new List<ContainerLight>();

        /// <summary>
        /// Runs the base constructor and leaves the wagon with an empty container list.
        /// </summary>
        public WagonLight()
            : base()
        {
            _containers = new List<ContainerLight>();
        }

        public int Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }
        public int EscortCount
        {
            get { return _escortCount; }
            set { _escortCount = value; }
        }
        public KeyValuePair<string, int> Substitution
        {
            get { return _substitution; }
            set { _substitution = value; }
        }
        public OversizeLight WagonOversize
        {
            get { return _wagonOversize; }
            set { _wagonOversize = value; }
        }
        public float EquipmentWeight
        {
            get { return _equipmentWeight; }
            set { _equipmentWeight = value; }
        }
        public OversizeLight EquipOversize
        {
            get { return _equipOversize; }
            set { _equipOversize = value; }
        }
        public KeyValuePair<string, int> PurposeWagonUsing
        {
            get { return _purposeWagonUsing; }
            set { _purposeWagonUsing = value; }
        }
        public bool WagonAdditional
        {
            get { return _wagonAdditional; }
            set { _wagonAdditional = value; }
        }

        public List<ContainerLight> Containers
        {
            get { return _containers; }
            set { _containers = value; }
        }

        /// <summary>
        /// Returns true unless the purpose code (the pair's Value) is 1 or 2. An unassigned
        /// KeyValuePair has Value 0, so a wagon with no purpose set yields true.
        /// </summary>
        public bool IsCorrectZeroCargoWeight()
        {
            return _purposeWagonUsing.Value != 1
                && _purposeWagonUsing.Value != 2;
        }
    }
    /// <summary>
    /// Carries only a rolling stock id through the data contract.
    /// </summary>
    [DataContract]
    internal class RsTypeLight
    {
        [DataMember]
        private int _rollingStockId;

        public int RollingStockId
        {
            get
            {
                return _rollingStockId;
            }
            set
            {
                _rollingStockId = value;
            }
        }
    }
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through ILogBuilder, and the
    /// fixed Guid gives it a stable class id.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("758c9ac9-bb10-4009-898e-c6506ed1edea")]
    [ComVisible(true)]
    public class LogBuilder : ILogBuilder
    {
        /// <summary>
        /// Lookup uses the exact runtime type from GetType(), so an instance of a subclass of a
        /// registered type finds no entry.
        /// </summary>
        private Dictionary<Type, Action<LogUnitResultCom, StringBuilder, int>> _knownLogBuilderAct;
        /// <summary>
        /// Both fields describe only the most recent BuildLog call, because it resets them at the
        /// start.
        /// </summary>
        private bool _isOk;
        private string _errorMsg;
        public bool IsOk
        {
            get
            {
                return _isOk;
            }
            private set
            {
                _isOk = value;
            }
        }
        public string ErrorMsg
        {
            get
            {
                return _errorMsg;
            }
            private set
            {
                _errorMsg = value;
            }
        }
        /// <summary>
        /// Registers six formatters. A unit whose type is not listed here is skipped together with
        /// its whole subtree.
        /// </summary>
        public LogBuilder()
        {
            _knownLogBuilderAct = new Dictionary<Type, Action<LogUnitResultCom, StringBuilder, int>>();
            _knownLogBuilderAct.Add(typeof(CountryUnitCom), CountryUnitLogBuilder);
            _knownLogBuilderAct.Add(typeof(TariffResultCom), TariffLogBuilder);
            _knownLogBuilderAct.Add(typeof(TariffUnitResultCom), TariffUnitResulLogBuilder);
            _knownLogBuilderAct.Add(typeof(TariffUnitBasicCom), TariffUnitBasicLogBuilder);
            _knownLogBuilderAct.Add(typeof(CoeffUnitCom), CoeffUnitLogBuilder);
            _knownLogBuilderAct.Add(typeof(CoeffValueUnitCom), CoeffValueUnitLogBuilder);
        }

        /// <summary>
        /// Построить информационную строку к результату расчёта тарифа.
        /// </summary>
        /// <param name="consRes"></param>
        /// <returns></returns>
        public string BuildLog(ConsCalcResultCom consRes)
        {
            // The reset comes first so that a failure anywhere below leaves IsOk false and no
            // stale error message behind.
            _isOk = false;
            _errorMsg = string.Empty;
            int tabLevel = 1;
            StringBuilder sb = new StringBuilder();
            try
            {
                string timeUnit;
                // Chooses the day-count word from TravelTime: 1 or less gives "доба", values above
                // 1 and below 5 give "доб.", and 5 or more gives "діб". For example, TravelTime 3
                // prints "3 доб.".
                if (consRes.TravelTime <= 1)
                {
                    timeUnit = "доба";
                }
                else if (consRes.TravelTime > 1 && consRes.TravelTime < 5)
                {
                    timeUnit = "доб.";
                }
                else
                {
                    timeUnit = "діб";
                }
                // Summary lines come first. The total cost with VAT is printed to two decimals; a
                // null Tariff or null CountryResults throws here and ends up in the catch below.
                sb.AppendLine("Всього: " + consRes.Tariff.CostVat.ToString("F2") + " " + Helper.GetCurrencyAbbr(consRes.Tariff.CurrencyCode));
                sb.AppendLine("Термін доставки: " + consRes.TravelTime.ToString() + " " + timeUnit);
                // The total distance sums RouteLength over every unit of every country. For
                // example, country units of 120 and 80 km plus another country's 300 km give
                // "500км".
                sb.AppendLine("Загальна відстань: " + consRes.CountryResults.Sum(x => x.CountryUnits.Sum(y => y.RouteLength)).ToString() + "км");
                // Each country gets one line with its own summed length and cost, followed by its
                // top-level units walked at tab level 1.
                foreach (var country in consRes.CountryResults)
                {
                    int sumRout = country.CountryUnits.Sum(x => x.RouteLength);
                    sb.AppendLine(string.Format("{0}, {1} км, {2} {3}", country.CountryName, sumRout.ToString(), country.Tariff.CostVat.ToString("F2"), Helper.GetCurrencyAbbr(country.Tariff.CurrencyCode)));
                    foreach (var unit in country.CountryUnits)
                    {
                        // tabLevel is passed by value, so the increments a formatter makes stay
                        // local to it, and sibling units all start at the same level.
                        ConsOutLogBuilderIterator(unit, sb, tabLevel);
                    }
                }
                _isOk = true;
                // Every tab is converted to four spaces, both the column separators inside the
                // formatted lines and any tabs in the indentation.
                return sb.ToString().Replace("\t", "    ");
            }
            catch (Exception ex)
            {
                // Text built before the failure is discarded. The caller gets an empty string and
                // reads the reason from ErrorMsg.
                _errorMsg = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Pre-order traversal: a unit's own lines are written before its children. Children are
        /// called with the same tabLevel as the parent, so indentation comes only from each
        /// formatter's own increments.
        /// </summary>
        private void ConsOutLogBuilderIterator(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            // An unregistered unit type writes nothing, and its children are not visited.
            if (_knownLogBuilderAct.ContainsKey(unit.GetType()))
            {
                _knownLogBuilderAct[unit.GetType()](unit, sb, tabLevel);
                var itemList = unit.Childs.GetAllItems();
                for (int i = 0; i < itemList.Count(); i++)
                {
                    ConsOutLogBuilderIterator(itemList[i], sb, tabLevel);
                }
            }
        }

        /// <summary>
        /// The first line stays at the caller's level and reads "reason: segment&lt;tab&gt;cost
        /// currency". The post type, transportation kind and VAT rate then follow one level deeper.
        /// </summary>
        private void CountryUnitLogBuilder(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            var typedUnit = (CountryUnitCom)unit;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + string.Format("{0}: {1}\t{2} {3}", Helper.GetReasonString(typedUnit.ReasonCalculation), GetSegmentInterval(typedUnit), typedUnit.Tariff.CostVat, Helper.GetCurrencyAbbr(typedUnit.Tariff.CurrencyCode)));
            tabLevel++;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + "Тип сполучення: " + Helper.GetPostTypeString(typedUnit.PostType));
            sb.AppendLine(Helper.TabBuilder(tabLevel) + "Вид сполучення: " + Helper.GetTransportationKindString(typedUnit.TransportationKind));
            // A NaN VAT rate prints as "0", and any other rate is printed to one decimal. For
            // example, 20 gives "20.0%", with the decimal separator taken from the current
            // culture.
            sb.AppendLine(Helper.TabBuilder(tabLevel) + "Ставка ПДВ: " + (Single.IsNaN(typedUnit.VatPercentage) ? "0" : typedUnit.VatPercentage.ToString("F1")) + "%");

        }

        private void TariffLogBuilder(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            var typedUnit = (TariffResultCom)unit;
            // When the tariff's VAT exceeds 0.001, the line shows the unit's net rate and VAT,
            // each followed by the currency. Otherwise it shows only the rate, with no currency.
            string str = typedUnit.Tariff.Vat > 0.001 ? string.Format("Тарифна ставка\t{0} {1}\tПДВ {2} {3}", typedUnit.TariffUnit.Cost.ToString("F2"), Helper.GetCurrencyAbbr(typedUnit.TariffUnit.CurrencyCode), typedUnit.TariffUnit.Vat.ToString("F2"), Helper.GetCurrencyAbbr(typedUnit.TariffUnit.CurrencyCode)) : string.Format("Тарифна ставка\t{0}", typedUnit.TariffUnit.Cost.ToString("F2"));
            tabLevel++;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + str);
        }

        private void TariffUnitResulLogBuilder(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            var typedUnit = (TariffUnitResultCom)unit;
            // Measure1 is read as flags, and the unit is counted in containers whenever the CNT
            // flag is set.
            bool isContainer = ((MeasureUnitEnum)typedUnit.Measure1).HasFlag(MeasureUnitEnum.CNT);
            // With CNT set and ContainerCount 3, the count is 3. With CNT set but ContainerCount
            // 0, WagonCount is used, while the label at the next line still says containers.
            int unitCount = isContainer && typedUnit.ContainerCount > 0 ? typedUnit.ContainerCount : typedUnit.WagonCount;
            string wagonContaienerMessure = isContainer ? "конт." : "ваг.";
            // The weight columns are left empty when WagonCalcWeight is 0. When the count is above
            // 1, the cost is prefixed with "за <unit> -"; for example, 2 wagons at 1500 give "за
            // ваг. - 1500.00".
            string str = string.Format("{0}\t{1}\t{2}\t{3}\t{4}", unitCount, wagonContaienerMessure, typedUnit.WagonCalcWeight == 0d ? string.Empty : string.Format("по {0} т\tРозрахункова вага {1} т", typedUnit.WagonCargoWeight, typedUnit.WagonCalcWeight), unitCount > 1 ? string.Format("за {0} - {1}", wagonContaienerMessure, typedUnit.Tariff.CostVat.ToString("F2")) : typedUnit.Tariff.CostVat.ToString("F2"), Helper.GetCurrencyAbbr(typedUnit.Tariff.CurrencyCode));
            tabLevel++;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + str);
            // Comment, schema and base-tariff lines sit one level below the summary line.
            tabLevel++;
            if (!String.IsNullOrWhiteSpace(typedUnit.Comment))
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + typedUnit.Comment);
            }
            // The schema number is appended with ".SubSchema" only when SubSchema is non-blank.
            // For example, Schema "12" and SubSchema "3" print "12.3".
            if (!string.IsNullOrWhiteSpace(typedUnit.SchemName) && typedUnit.IsByTariffGuide)
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + string.Format("Тарифна схема № {0}", typedUnit.Schema + (string.IsNullOrWhiteSpace(typedUnit.SubSchema) ? string.Empty : "." + typedUnit.SubSchema)));
            }
            // Always written last: the base tariff for one measure unit, followed by its own
            // currency.
            sb.AppendLine(Helper.TabBuilder(tabLevel) + string.Format("Тариф за 1 {0}\t{1}\t{2}", typedUnit.MeasureText, typedUnit.BasicTariffValue.ToString("F2"), Helper.GetCurrencyAbbr(typedUnit.BasicTariffCurrencyCode)));
        }

        /// <summary>
        /// Writes the name and base value one level in, then the optional comment and formula lines
        /// one level deeper, each skipped when blank.
        /// </summary>
        private void TariffUnitBasicLogBuilder(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            var typedUnit = (TariffUnitBasicCom)unit;
            string str = string.Format("{0}: {1} {2}", typedUnit.Name, typedUnit.TariffBasicValue.ToString("F2"), Helper.GetCurrencyAbbr(typedUnit.TariffBasicCurrencyCode));
            tabLevel++;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + str);
            tabLevel++;
            if (!String.IsNullOrWhiteSpace(typedUnit.Comment))
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + typedUnit.Comment);
            }
            if (!String.IsNullOrWhiteSpace(typedUnit.Formula))
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + typedUnit.Formula);
            }
        }
        private void CoeffValueUnitLogBuilder(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            var typedUnit = (CoeffValueUnitCom)unit;
            // The formula appears twice, once in brackets and once between the sums. For example,
            // name K, formula *1.2, before 100 and after 120 give "K (*1.2): 100.00 *1.2 = 120.00"
            // plus the currency taken from the before-sum code.
            string str = string.Format("{0} ({1}): {2} {3} = {4} {5}", typedUnit.Name, typedUnit.Formula, typedUnit.SumBeforeValue.ToString("F2"), typedUnit.Formula, typedUnit.SumAfterValue.ToString("F2"), Helper.GetCurrencyAbbr(typedUnit.SumBeforeCurrencyCode));
            tabLevel++;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + str);
            tabLevel++;
            if (!String.IsNullOrWhiteSpace(typedUnit.Comment))
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + typedUnit.Comment);
            }
        }
        private void CoeffUnitLogBuilder(LogUnitResultCom unit, StringBuilder sb, int tabLevel)
        {
            var typedUnit = (CoeffUnitCom)unit;
            // Above the 0.001 VAT threshold, the net cost and VAT are printed separately.
            // Otherwise only the cost with VAT is printed, and no currency is shown in either
            // form.
            string str = typedUnit.OriginalValue.Vat > 0.001 ? string.Format("{0}\t{1}\tПДВ: {2}", typedUnit.Name, typedUnit.OriginalValue.Cost.ToString("F2"), typedUnit.OriginalValue.Vat.ToString("F2")) : string.Format("{0}\t{1}", typedUnit.Name, typedUnit.OriginalValue.CostVat.ToString("F2"));
            tabLevel++;
            sb.AppendLine(Helper.TabBuilder(tabLevel) + str);
            tabLevel++;
            if (!String.IsNullOrWhiteSpace(typedUnit.Comment))
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + typedUnit.Comment);
            }
            if (!String.IsNullOrWhiteSpace(typedUnit.Formula))
            {
                sb.AppendLine(Helper.TabBuilder(tabLevel) + typedUnit.Formula);
            }
        }

        /// <summary>
        /// Produces "from - to, N км" from the unit's station codes and its route length.
        /// </summary>
        private string GetSegmentInterval(CountryUnitCom cu)
        {
            return string.Format("{0} - {1}, {2} км", cu.StationFromEsr, cu.StationToEsr, cu.RouteLength);
        }
    }
}

/*
 * Static helpers for the tariff calculation: VAT ratios, mapping measure units to codes and
 * volumes, completing ETSNG codes with a check digit, copying a box by serialization, and choosing
 * a dispatch category. It also turns codes into currency abbreviations and display labels. The
 * lookup tables are filled once in the static constructor and only read after that. Apart from
 * those tables the methods keep no state between calls, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
    [KnownType(typeof(ContainerLight))]
    [KnownType(typeof(WagonLight))]
    static class Helper
    {
        public const int UkraineRwAdminId = 22;
        private const int _defaultRwAdmin = 22;
        public const int UzWagonSender = 61;
        /// <summary>
        /// Railway administration ids that GetEtsngRwAdmin passes through unchanged.
        /// </summary>
        private static int[] _knownRwAdmin;
        /// <summary>
        /// Maps a numeric currency code to its abbreviation. The capacity of 18 matches the number
        /// of entries added below.
        /// </summary>
        private static Dictionary<int, string> _currencyAbbr;
        static Helper()
        {
            _knownRwAdmin = new int[] {20, 22, 27, 29};
            _currencyAbbr = new Dictionary<int, string>(18);
            _currencyAbbr.Add(31, "AZM");
            _currencyAbbr.Add(51, "AMD");
            _currencyAbbr.Add(233, "EEK");
            _currencyAbbr.Add(398, "KZT");
            _currencyAbbr.Add(417, "KGS");
            _currencyAbbr.Add(428, "LVL");
            _currencyAbbr.Add(440, "LTL");
            _currencyAbbr.Add(498, "MDL");
            _currencyAbbr.Add(756, "CHF");
            _currencyAbbr.Add(795, "TMM");
            _currencyAbbr.Add(810, "RUB");
            _currencyAbbr.Add(840, "USD");
            _currencyAbbr.Add(860, "UZS");
            _currencyAbbr.Add(972, "TJS");
            _currencyAbbr.Add(974, "BYR");
            _currencyAbbr.Add(978, "EUR");
            _currencyAbbr.Add(980, "UAH");
            _currencyAbbr.Add(981, "GEL");
        }

        /// <summary>
        /// Returns vat as a share of cost, rounded to two places. For vat 20 and cost 120, 2000/120
        /// = 16.67, which rounds to 17 and gives 0.17. Math.Round on decimal rounds halves to even.
        /// When vat equals cost, including both being zero, the result is 0 and no division
        /// happens.
        /// </summary>
        internal static decimal CalcUnitVat(decimal vat, decimal cost)
        {
            if (vat != cost)
                return Math.Round(((vat*100)/cost))/100;
            return decimal.Zero;
        }

        /// <summary>
        /// Same formula and result as CalcUnitVat.
        /// </summary>
        internal static decimal CalcVat(decimal vat, decimal cost)
        {
            if (vat != cost)
                return Math.Round(((vat*100)/cost))/100;
            return decimal.Zero;
        }

        /// <summary>
        /// Only Item1 is read. A unit whose numeric value is 0 or 1 is returned as is. Above that,
        /// the six listed units map to fixed codes, e.g. CNT to 3 and KM to 9, and any other unit
        /// keeps its own numeric value.
        /// </summary>
        internal static int MeasureCodeConverter(Tuple<MeasureUnitEnum, MeasureUnitEnum, string> measure)
        {
            var code = (int)measure.Item1;
            if (code > 1)
            {
                var unit = measure.Item1;
                if (unit == MeasureUnitEnum.WG)
                    code = 2;
                else if (unit == MeasureUnitEnum.CNT)
                    code = 3;
                else if (unit == MeasureUnitEnum.AX)
                    code = 6;
                else if (unit == MeasureUnitEnum.PR)
                    code = 5;
                else if (unit == MeasureUnitEnum.OTPR)
                    code = 4;
                else if(unit == MeasureUnitEnum.KM)
                    code = 9;
            }
            return code;
             
        }

        internal static int GetCurencyCountryCode(int curencyCode, int curCountryCode)
        {
            // For 840 and 756, which the currency table maps to USD and CHF, the currency code
            // itself is returned. Every other currency gets the given country code.
            if (curencyCode == 840 || curencyCode == 756)
                return curencyCode;
            return curCountryCode;
        }

        /// <summary>
        /// Turns a code into six digits. Input over six characters gives 0, and exactly six
        /// characters are parsed as is (0 if not numeric). Shorter input is zero-padded to five
        /// digits and gets a check digit. Two weighted digit sums, with weights 1..5 and 3..7, are
        /// taken mod 11; the second is used only when the first gives 10, and 0 is used when both
        /// do. For example, "2" becomes "00002": the first sum is 10, the second is 2*7 = 14, 14
        /// mod 11 = 3, and the result is 23.
        /// </summary>
        internal static int Ecp5ToEcp6(string ecp5)
        {
            int etsngCode = 0;
            ecp5 = ecp5.Trim();
            if (ecp5.Length > 6) return etsngCode;
            if (ecp5.Length == 6)
            {
                int.TryParse(ecp5, out etsngCode);
                return etsngCode;
            }
            // если длина 5, то нужно посчитать контрольную сумму

            ecp5 = ecp5.PadLeft(5, '0');
            if (ecp5.Length == 5 && int.TryParse(ecp5, out etsngCode))
            {
                int rez = 0;
                int rez2 = 0;

                int sig = 0;
                for (int i = 0; i < 5; i++)
                {
                    sig = ecp5[i] - '0';
                    rez += sig*(i + 1);
                    rez2 += sig*(i + 3);
                }
                if ((sig = rez%11) == 10)
                {
                    if ((sig = rez2%11) == 10)
                    {
                        sig = 0;
                    }
                }
                etsngCode = etsngCode*10 + sig;
            }
            return etsngCode;
        }

        internal static string TabBuilder(int count)
        {
            // Returns count tab characters. A count of 0 gives an empty string, and a negative
            // count makes the string constructor throw.
            return new string('\x0009', count);
        }

        /// <summary>
        /// A zero second unit means a single measure: wagons, escorts, axles, 1 per dispatch, route
        /// length or containers. Otherwise only pairs with KM are handled, and each multiplies by
        /// route length; WG/KM with 3 wagons over 150 km gives 450. T/KM truncates the weight
        /// product to an int. Any other combination yields 0.
        /// </summary>
        internal static int GetVolumeByMeasure(Tuple<MeasureUnitEnum, MeasureUnitEnum, string> measure, CountryUnitSharp countryUnit,
            TariffUnitResultSharp tariffUnit, int escortCount, int axis)
        {
            if (((int) measure.Item2) == 0)
            {
                switch (measure.Item1)
                {
                    case MeasureUnitEnum.WG:
                        return tariffUnit.WagonCount;
                    case MeasureUnitEnum.PR:
                        return escortCount;
                    case MeasureUnitEnum.AX:
                        return axis;
                    case MeasureUnitEnum.OTPR:
                        return 1;
                    case MeasureUnitEnum.KM:
                        return countryUnit.RouteLength;
                    case MeasureUnitEnum.CNT:
                        return tariffUnit.ContainerCount;
                }
            }
            else
            {
                if (measure.Item1 == MeasureUnitEnum.WG
                    && measure.Item2 == MeasureUnitEnum.KM)
                {
                    return tariffUnit.WagonCount*countryUnit.RouteLength;
                }
                if (measure.Item1 == MeasureUnitEnum.AX
                    && measure.Item2 == MeasureUnitEnum.KM)
                {
                    return axis*countryUnit.RouteLength;
                }
                if (measure.Item1 == MeasureUnitEnum.T
                    && measure.Item2 == MeasureUnitEnum.KM)
                {
                    return (int) (tariffUnit.WagonWeightCalc*countryUnit.RouteLength);
                }
                if (measure.Item1 == MeasureUnitEnum.CNT
                    && measure.Item2 == MeasureUnitEnum.KM)
                {
                    return tariffUnit.ContainerCount*countryUnit.RouteLength;
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes the object to a memory stream with a serializer built for its runtime type,
        /// rewinds the stream and reads it back. The caller gets a separate object graph instead of
        /// a shared reference.
        /// </summary>
        internal static BoxBaseLight CloneBoxBase(BoxBaseLight wagon)
        {
            var dcSerializer = new DataContractSerializer(wagon.GetType());

            using (var memStream = new MemoryStream())
            {
                dcSerializer.WriteObject(memStream, wagon);
                memStream.Position = 0;

                return (BoxBaseLight) dcSerializer.ReadObject(memStream);
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty list, and only the first inner list is inspected. For the
        /// wagon plan, more than one entry means a wagon group and one entry means a single wagon.
        /// Otherwise more than one entry means a container group, and a lone entry is full or empty
        /// by the cargo weight of its first container. That last case needs wagons[0][0] and its
        /// first container to exist.
        /// </summary>
        internal static int GetDispatchCategory(DispatchLight disp, 
            FormationPlanEnum formation, List<List<WagonLight>> wagons)
        {
            var dc = 0;
            if (wagons != null && wagons.Count > 0)
            {
                if (formation == FormationPlanEnum.Wagon)
                {
                    if (wagons[0].Count > 1)
                        dc = (int)DispathCategoryContractsEnum.WagonGroup;
                    else
                        dc = (int) DispathCategoryContractsEnum.WagonSingle;
                }
                else if(wagons[0].Count > 1)
                {
                    dc = (int) DispathCategoryContractsEnum.ContainerGroupe;
                }
                else
                {
                    dc = wagons[0][0].Containers[0].GetCargoTotalWeight() != 0
                        ? (int) DispathCategoryContractsEnum.ContainerFull
                        : (int) DispathCategoryContractsEnum.ContainerEmpty;
                }
            }
            return dc;
        }

        /// <summary>
        /// Known ids pass through, and any other id becomes 22.
        /// </summary>
        internal static int GetEtsngRwAdmin(int rwAdmin)
        {
            if (_knownRwAdmin.Contains(rwAdmin))
                return rwAdmin;
            return 22;
        }

        /// <summary>
        /// An unknown code gives an empty string instead of throwing.
        /// </summary>
        internal static string GetCurrencyAbbr(int code)
        {
            if (_currencyAbbr.ContainsKey(code))
                return _currencyAbbr[code];
            return string.Empty;
        }

        /// <summary>
        /// Unlisted values fall back to the unknown-route label.
        /// </summary>
        internal static string GetReasonString(int value)
        {
            switch (value)
            {
                case 2:
                    return "Повернення";
                case 1:
                    return "Перевезення";
                case 4:
                    return "Підсилка";
                case 7:
                    return "Весь маршрут";
                default:
                    return "Невідомий тип маршруту";
            }
        }

        /// <summary>
        /// Unlisted values fall back to the unknown label.
        /// </summary>
        internal static string GetPostTypeString(int value)
        {
            switch (value)
            {
                case 0:
                    return "Авто";
                case 8:
                    return "3 <=> 3";
                case 4:
                    return "3 <=> TУ";
                case 1:
                    return "Внутрішнє";
                case 2:
                    return "TУ <=> TУ";
                default:
                    return "Невідомий";
            }
        }

        /// <summary>
        /// Unlisted values fall back to the unknown label.
        /// </summary>
        internal static string GetTransportationKindString(int value)
        {
            switch (value)
            {
                case 0:
                    return "Авто";
                case 128:
                    return "Звичайна";
                case 64:
                    return "Транзит";
                case 32:
                    return "Експорт";
                case 16:
                    return "Імпорт";
                default:
                    return "Невідомий";
            }
        }                  
    }
}

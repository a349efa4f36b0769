using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

using LordaLia.Tariff.TariffProviderContracts;


namespace TMCalcExtended
{
    /// <summary>
    /// Static helpers for report values. Both lookup tables are filled once by the type initializer
    /// below.
    /// </summary>
    [KnownType(typeof(WagonLight))]
    [KnownType(typeof(ContainerLight))]
    /// <summary>
    /// Класс предоставляет доп методы/функции для вычисления значений в отчетах
    /// </summary>
    internal static class Helper
    {
        #region Static readonly

        /// <summary>
        /// Railway codes that GetEtsngRwAdmin returns unchanged; every other code maps to
        /// _defaultRwAdmin.
        /// </summary>
        private static int[] _knownRwAdmin;
        private static Dictionary<int, string> _currencyAbbr;
        #endregion Static readonly

        #region Constructors

        /// <summary>
        /// Инициализация константных значений
        /// </summary>
        static Helper()
        {
            // _defaultRwAdmin is a const, so it can be used here even though it is declared
            // further down.
            _knownRwAdmin = new int[] { 20, _defaultRwAdmin, 27, 29 };

            // The capacity matches the 18 entries below. Add throws on a repeated key. An
            // exception here fails the type initializer, and every later use of Helper then throws
            // TypeInitializationException.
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

        #endregion Constructors

        #region Internals

        /// <summary>
        /// Рассчитать ставку с НДС
        /// </summary>
        /// <param name="vat">ставка НДС</param>
        /// <param name="cost">тариф без НДС</param>
        /// <returns></returns>
        internal static decimal CalcUnitVat(decimal vat, decimal cost)
        {
            // Returns vat/cost rounded to two decimals. Equal arguments return 0 without dividing,
            // so 0 and 0 give 0, but a zero cost with a nonzero vat throws DivideByZeroException.
            // Math.Round on decimal rounds halves to even: vat 20, cost 100 gives 0.2; vat 5, cost
            // 200 gives 2.5, which rounds to 2, so 0.02.
            return vat != cost ? Math.Round(vat * 100 / cost) / 100 : 0;
        }

        /// <summary>
        /// Рассчитать сумму с НДС
        /// </summary>
        /// <param name="vat">ставка НДС</param>
        /// <param name="cost">итого без НДС</param>
        /// <returns></returns>
        internal static decimal CalcVat(decimal vat, decimal cost)
        {
            // Same formula and edge cases as CalcUnitVat.
            return vat != cost ? Math.Round(vat * 100 / cost) / 100 : 0;
        }

        /// <summary>
        /// код еденицы измерения для отчетов
        /// </summary>
        /// <param name="measure">(единица измерения 1, единица измерения 2, ставка сбора)</param>
        /// <returns></returns>
        internal static int MeasureCodeConverter(Tuple<MeasureUnitEnum, MeasureUnitEnum, string> measure)
        {
            // Only Item1 is read. Values of 1 or below are returned as their own number, and so is
            // any unit above 1 that is not listed.
            MeasureUnitEnum item = measure.Item1;
            int res = (int)measure.Item1;
            if (res > 1)
            {
                if (item == MeasureUnitEnum.WG)
                    res = 2;
                else if (item == MeasureUnitEnum.CNT)
                    res = 3;
                else if (item == MeasureUnitEnum.AX)
                    res = 6;
                else if (item == MeasureUnitEnum.PR)
                    res = 5;
                else if (item == MeasureUnitEnum.OTPR)
                    res = 4;
                else if (item == MeasureUnitEnum.KM)
                    res = 9;
            }
            return res;
        }

        /// <summary>
        /// Получить код страны для валюты
        /// </summary>
        /// <param name="curencyCode"></param>
        /// <param name="curCountryCode"></param>
        /// <returns></returns>
        internal static int GetCurencyCountryCode(int curencyCode, int curCountryCode)
        {
            if (curencyCode == 840 || curencyCode == 756)//USD - страна 643, в форматных данных нужно иероглиф, если нужно переделывать страны понадобится код определения страны по валюте
            {//CHF - 616
                return curencyCode;
            }
            return curCountryCode;
        }

        /// <summary>
        /// Конвертировать ЕСР5 в ЕСР6
        /// </summary>
        /// <param name="ecp5">ЕСР5</param>
        /// <returns></returns>
        internal static int Ecp5ToEcp6(string ecp5)
        {
            // A null input throws at Trim. Input longer than six characters returns 0. Exactly six
            // is parsed as is, giving 0 if not numeric. Shorter input gets a check digit appended.
            // The result is an int, so leading zeros are lost.
            int result = 0;
            ecp5 = ecp5.Trim();
            if (ecp5.Length > 6)
                return result;
            else if (ecp5.Length == 6)
            {
                int.TryParse(ecp5, out result);
                return result;
            }
            else
            {
                // Check digit: the digits are weighted 1..5 and summed mod 11. If that gives 10,
                // weights 3..7 are tried; if still 10, the digit is 0. Example: "12345" gives
                // 1+4+9+16+25 = 55, and 55 mod 11 = 0, so 123450. "2" pads to "00002": 2*5 = 10,
                // so retry 2*7 = 14, 14 mod 11 = 3, result 23.
                ecp5 = ecp5.PadLeft(5, '0');
                int ctrlSumm = 0;
                int ctrlSummX = 0;
                int divider = 11;
                int bit = 0;
                // A five-character string that does not parse leaves result at 0 from the failed
                // TryParse.
                if (ecp5.Length == 5 && int.TryParse(ecp5, out result))
                {
                    for (int i = 0; i < 5; i++)
                    {
                        bit = ecp5[i] - '0';
                        ctrlSumm += bit * (i + 1);
                        ctrlSummX += bit * (i + 3);
                    }
                    bit = ctrlSumm % divider;
                    if (bit == 10)
                    {
                        bit = ctrlSummX % divider;
                        if (bit == 10)
                        {
                            bit = 0;
                        }
                    }
                    result = result * 10 + bit;
                }
            }
            return result;
        }

        /// <summary>
        /// Подстрока с определеным количеством символов табуляции '\t'
        /// </summary>
        /// <param name="count">количество </param>
        /// <returns></returns>
        internal static string TabBuilder(int count)
        {
            // A negative count throws ArgumentOutOfRangeException; zero gives an empty string.
            return new string('\t', count);
        }
        /// <summary>
        /// Помощник сборки текста лога
        /// </summary>
        /// <param name="rowNumber">номер строки</param>
        /// <param name="paerntRowNumber">номер родительской строки</param>
        /// <param name="text">текст строки лога</param>
        /// <param name="document">нормативный документ</param>
        /// <returns></returns>
        internal static string BuildLogRow(int rowNumber, int paerntRowNumber, string text, string document)
        {
            // The row is rowNumber#parent#text, plus #document only when document is not blank.
            // The text is inserted as is, so a '#' inside it becomes an extra field for a reader
            // that splits on '#'.
            if (!string.IsNullOrWhiteSpace(document))
            {
                return string.Format("{0}#{1}#{2}#{3}", rowNumber, paerntRowNumber, text, document);
            }
            else
            {
                return string.Format("{0}#{1}#{2}", rowNumber, paerntRowNumber, text);
            }
        }

        /// <summary>
        /// Получить объем по единице измерения
        /// </summary>
        /// <param name="measure">(единица измерения 1, единица измерения 2, ставка сбора)</param>
        /// <param name="countryUnit">Единица расчета страны</param>
        /// <param name="tariffUnit">Единица расчета тарифа</param>
        /// <param name="inputInfo">Входные данные</param>
        /// <returns>объем</returns>
        internal static int GetVolumeByMeasure(Tuple<MeasureUnitEnum, MeasureUnitEnum, string> measure, CountryUnit countryUnit, TariffUnitResult tariffUnit, InputInfo inputInfo)
        {
            // Any unit pair not matched below returns 0, including T with no second unit. Item3 is
            // not used.
            int result = 0;

            // With Item2 NONE, the count of the single unit is taken. Otherwise the count is
            // multiplied by RouteLength, and the tonne-kilometre product is cast to int, which
            // drops any fraction.
            if (measure.Item2 == MeasureUnitEnum.NONE)
            {
                    if (measure.Item1 == MeasureUnitEnum.WG)
                        result = tariffUnit.WagonCount;
                    else if (measure.Item1 == MeasureUnitEnum.PR)
                        result = inputInfo.EscortCount;
                    else if (measure.Item1 == MeasureUnitEnum.AX)
                        result = inputInfo.Axis;
                    else if (measure.Item1 == MeasureUnitEnum.OTPR)
                        result = 1;
                    else if (measure.Item1 == MeasureUnitEnum.KM)
                        result = countryUnit.RouteLength;
                    else if (measure.Item1 == MeasureUnitEnum.CNT)
                        result = tariffUnit.ContainerCount;
            }
            else if (measure.Item1 == MeasureUnitEnum.WG && measure.Item2 == MeasureUnitEnum.KM)
                result = tariffUnit.WagonCount * countryUnit.RouteLength;
            else if (measure.Item1 == MeasureUnitEnum.AX && measure.Item2 == MeasureUnitEnum.KM)
                result = inputInfo.Axis * countryUnit.RouteLength;
            else if (measure.Item1 == MeasureUnitEnum.T && measure.Item2 == MeasureUnitEnum.KM)
                result = (int)(tariffUnit.WagonWeightCalc * countryUnit.RouteLength);
            else if (measure.Item1 == MeasureUnitEnum.CNT && measure.Item2 == MeasureUnitEnum.KM)
                result = tariffUnit.ContainerCount * countryUnit.RouteLength;

            return result;
        }



        /// <summary>
        /// Глубокое клонирование состава
        /// </summary>
        /// <param name="wagon"></param>
        /// <returns></returns>
        internal static BoxBaseLight CloneBoxBase(BoxBaseLight wagon)
        {
            // The serializer is built for the runtime type so that members of derived classes
            // survive the copy. Only data-contract members are copied. A null wagon throws at
            // GetType.
            DataContractSerializer ser = new DataContractSerializer(wagon.GetType());

            MemoryStream mem = new MemoryStream();
            ser.WriteObject(mem, wagon);
            // The stream must be rewound; otherwise ReadObject starts at the end of the written
            // data.
            mem.Position = 0;

            return ser.ReadObject(mem) as BoxBaseLight;
        }
        
        /// <summary>
        /// Получение код категории
        /// </summary>
        /// <param name="disp">Диспечерские условия</param>
        /// <param name="formation">Формирование 0-маневровый,1-поездной</param>
        /// <param name="wagons">Состав</param>
        /// <returns></returns>
        internal static int GetDispatchCategory(DispatchLight disp, FormationPlanEnum formation, List<List<WagonLight>> wagons)
        {
            // Only the first inner list is examined; null or empty wagons gives 0.
            int catCode = 0;
            //catCode 2,6,4,5,15

            /*catCode 2 или 6 - Количество многогрузных вагонов
            * если больше 0 - catCode 6
            * если нет - catCode 2
            */
            if (wagons != null && wagons.Count > 0)
            {
                // With Wagon formation: more than one entry gives 6, otherwise 2. Otherwise: more
                // than one entry gives 15; if not, the first container's cargo weight decides
                // (nonzero gives 4, zero gives 5). On that path wagons[0] and its Containers must
                // each hold at least one entry.
                if (formation == FormationPlanEnum.Wagon)
                {
                    if (wagons[0].Count > 1)
                        catCode = 6;
                    else
                        catCode = 2;
                }
                else
                {
                    /*catCode 15 или 4-5 - Количество многогрузных грузовых вагонов
                    * если больше 0 - catCode 15
                    * если нет - значит все вагоны однотипные
                    * тогда смотрим первый грузовой вагон
                    * у него в массиве грузов первый = грузу в вагоне(не контейнер)
                    * если нет запрашиваем его вес 
                    * если не 0 - catCode 4
                    * если 0 - catCode 5
                    */
                    if (wagons[0].Count > 1)
                        catCode = 15;
                    else if (wagons[0][0].Containers[0].GetCargoTotalWeight() != 0)
                        catCode = 4;
                    else
                        catCode = 5;
                }
            }
            return catCode;
        }

        const int _defaultRwAdmin = 22;

        /// <summary>
        /// Код Росжелдора по коду железной дороги-владельца вагона или контейнера
        /// </summary>
        /// <param name="rwAdmin">железная дорога-владелец вагона или контейнера</param>
        /// <returns></returns>
        internal static int GetEtsngRwAdmin(int rwAdmin)
        {
            // Example: 27 returns 27, while 25 returns 22.
            if (_knownRwAdmin.Contains(rwAdmin))
                return rwAdmin;
            else
                return _defaultRwAdmin;
        }

        /// <summary>
        /// Получить буквенное описание валюты
        /// </summary>
        /// <param name="code">код</param>
        /// <returns></returns>
        internal static string GetCurrencyAbbr(int code)
        {
            if (_currencyAbbr.ContainsKey(code))
                return _currencyAbbr[code];
            // An unknown code returns an empty string, never null.
            return string.Empty;
        }

        #endregion Internals
    }



}

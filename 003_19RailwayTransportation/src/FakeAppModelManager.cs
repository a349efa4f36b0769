using System;


namespace TMCalcExtended
{
    /// <summary>
    /// Подменный класс для работы с наименованиями
    /// </summary>
    internal class FakeAppModelManager
    {
        /// <summary>
        /// Получить название страны
        /// </summary>
        /// <param name="onDate">Актуально на дату</param>
        /// <param name="countryCode">Код страны</param>
        /// <returns></returns>
        public static string GetNameCountry(DateTime onDate, int countryCode)
        {
            // Every lookup in this class returns an empty string whatever the date or code, so
            // callers get no country, railway or station names.
            return string.Empty;
        }
        /// <summary>
        /// Получить название железной дороги
        /// </summary>
        /// <param name="onDate"></param>
        /// <param name="rwAdminCode"></param>
        /// <returns></returns>
        public static string GetNameShortRwAdmin(DateTime onDate, int rwAdminCode)
        {
            // The date and railway code are ignored, and the result is always empty.
            return string.Empty;
        }

        /// <summary>
        /// Получить название станции
        /// </summary>
        /// <param name="onDate">Актуально на дату</param>
        /// <param name="esr">код станции (ЕСР)</param>
        /// <returns></returns>
        public static string GetNameStation(DateTime onDate, int esr)
        {
            return string.Empty;
        }
    }
}

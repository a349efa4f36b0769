namespace TMCalcExtended
{
    /// <summary>
    /// Конфигурация с данными
    /// </summary>
    static class AppConfig
    {
        public static string TMCalcServiceAdress = "http://localhost/TMCalcService";
    }
}

/*
 * Holds two static settings: a constant product key and an assignable service address string.
 */
namespace FenviTo
{
    /// <summary>
    /// Конфигурация с данными
    /// </summary>
    static class AppConfig
    {
        public const string ProductKey = "VELRAREN";
        
         
        public static string TmCalcServiceAdress = "http://localhost/TMCalcService";
    }
}

/*
 * Public front of the calculation module. CalculateCons and CalculateRoute convert the caller's
 * objects into light forms with TypesConverter, hand them to the implementation instance created
 * in the constructor, and convert the reply back into a wrapper holding the data, a success flag
 * and an error message. Conversion failures in those two methods are caught and returned as a
 * failed result rather than thrown. GetTariffCodes wraps the reply the same way, while
 * GetClientCalculationCount and SetTMCalcServiceAdress pass straight through.
 */
using System;

namespace FenviTo
{
    /// <summary>
    /// Расчетный модуль для шарпов.
    /// </summary>
    /// <remarks>Не должен выходить за границу этого нэймспейса и своей сборки.</remarks>
    public class VelraRenSharp
    {
        // Внутренний класс
        private VelraRenImpl _calcImpl;

        /// <summary>
        /// конструктор.
        /// </summary>
        public VelraRenSharp()
        {
            // One implementation object serves this wrapper for its whole lifetime, and every
            // method delegates to it.
            _calcImpl = new VelraRenImpl();
        }

        /// <summary>
        /// Расчет стоимости перевозки по маршруту перевозки.
        /// </summary>
        /// <param name="cons">Маршрут перевозки.</param>
        /// <returns>Объект результата перевозки.</returns>
        public ResultConsSharp CalculateCons(ConsSharp cons)
        {
            ResultConsSharp retVal = null;

            // Преобразование.
            ConsLight consLight = null;
            try
            {
                consLight = TypesConverter.ConvertToConsLight(cons);
                // Parameter correction runs inside the try block, so its exceptions are reported
                // through the same failed-result path as conversion errors.
                consLight.Dispatch.CorrectParameterValues();
            }
            catch(Exception e)
            {
                // Only the first level of inner exception is appended, after a tab; deeper inner
                // exceptions are dropped from the message.
                string msg = string.Format("Error converting to light obj:{0}", e.Message);
                if (e.InnerException != null)
                    msg += "\t" + e.InnerException.Message;

                retVal = new ResultConsSharp(null, false, msg);
                return retVal;
            }

            // Расчет.
            ServiceTariffProviderProxy.ConsCalcResultExt resultTemp;
            string errorMsg;
            if (_calcImpl.CalculateCons(consLight, out resultTemp, out errorMsg))
            {
                // The reply passes through two conversions, first from the tariff contract form
                // and then to the public result type. errorMsg is still passed along, and a
                // non-blank message makes IsOk false even on this success path.
                retVal = new ResultConsSharp(TypesConverter.ConvertToConsCalcResult(TypesConverter.ConvertFromTariffConsCalcResult(resultTemp)), true, errorMsg);
            }
            else
            {
                // On failure no result data is returned, only the message.
                retVal = new ResultConsSharp(null, false, errorMsg);
            }
            return retVal;
        }

        /// <summary>
        /// Расчет маршрута перевозки.
        /// </summary>
        /// <param name="onDate">Дата.</param>
        /// <param name="routeHeader">Заголовок.</param>
        /// <returns>Объект маршрута.</returns>
        public ResultRouteSharp CalculateRoute(
            DateTime onDate,
            RouteHeaderSharp routeHeader)
        {
            var verifier = new ConsLightVerifier();

            ResultRouteSharp retVal = null;

            // Преобразование.
            RouteHeaderLight routeHeaderLight = null;
            try
            {
                routeHeaderLight = TypesConverter.ConvertToRouteHeaderLight(routeHeader);
            }
            catch (Exception e)
            {
                string msg = string.Format("Error converting to light obj:{0}", e.Message);
                if (e.InnerException != null)
                    msg += "\t" + e.InnerException.Message;

                retVal = new ResultRouteSharp(null, false, msg);
                return retVal;
            }

            // Расчет.
            LordaLia.Tariff.TariffProviderContracts.Route resultTemp;
            string errorMsg;
            // onDate is used both for the calculation and for converting its reply.
            if (_calcImpl.CalculateRoute(onDate, routeHeaderLight, out resultTemp, out errorMsg))
            {
                retVal = new ResultRouteSharp(TypesConverter.ConvertToRoute(TypesConverter.ConvertFromTariffRoute(onDate, resultTemp)), true, errorMsg);
            }
            else
            {
                retVal = new ResultRouteSharp(null, false, errorMsg);
            }

            return retVal;
        }

        /// <summary>
        /// Метод возвращает полный список тарифных кодов.
        /// </summary>
        /// <returns>Результат запроса списка кодов тарифа.</returns>
        public ResultCodeTariffSharp GetTariffCodes()
        {
            ResultCodeTariffSharp retVal = null;
            string errorMsg;
            LordaLia.Tariff.TariffProviderContracts.CodeTariff[] codTariffs;
            // isOk goes to the wrapper unchanged; CodeTariff stays null when the request fails.
            bool isOk = _calcImpl.GetTariffCodes(out codTariffs, out errorMsg);
            if (isOk)
            {
                retVal = new ResultCodeTariffSharp(
                    TypesConverter.ConvertToCodeTariff(codTariffs),
                    isOk,
                    errorMsg);
            }
            else
            {
                retVal = new ResultCodeTariffSharp(null, isOk, errorMsg);
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает информацию об остатке доступных клиентских расчетов.
        /// </summary>
        /// <returns>Информация об остатке доступных клиентских расчетов</returns>
        public CalcCountInfoSharp GetClientCalculationCount()
        {
            // There is no try block here, so exceptions from the call or the conversion reach the
            // caller instead of becoming a failed result.
            return TypesConverter.ConvertToCalcCountInfoSharp(_calcImpl.GetClientCalculationCount());
        }

        /// <summary>
        /// Установить адрес сервиса расчета тарифа.
        /// </summary>
        /// <param name="serviceAdress">Строка URL адреса сервиса расчета тарифа.</param>
        public void SetTMCalcServiceAdress(string serviceAdress)
        {
            // The address is forwarded as given, without any check.
            _calcImpl.SetTMCalcServiceAdress(serviceAdress);
        }
    }
}

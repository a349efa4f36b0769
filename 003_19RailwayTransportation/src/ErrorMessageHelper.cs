/*
 * Turns a calculation result code and an optional exception into error text for three kinds of
 * operation: the main calculation, a tariff request and a route request. Each method switches over
 * ResultCalculationEnum in the same way and returns an empty string for Ok. They differ only in
 * the prefix used for inner exceptions and in how a fault is described. The exception is read only
 * for fault, inner-exception and communication results, so callers may omit it for the other
 * codes. No state is held beyond the constant message texts.
 */
using System;

namespace TMCalcExtended
{
    /// <summary>
    /// Методы, помогающие получить сообщения об ошибках для расчета
    /// </summary>
    internal static class ErrorMessageHelper
    {
        #region Error messages

        private const string _FaultErrorMsg = "Error";
        /// <summary>
        /// Each text ending in 1 is a format with the exception message in {0}. The matching text
        /// ending in 2 is used when no exception is passed.
        /// </summary>
        private const string _ConsGeneralErrorMsg1 = "Calculate error: {0}";
        private const string _ConsGeneralErrorMsg2 = "Calculate error";
        private const string _RouteGeneralErrorMsg1 = "Route error: {0}";
        private const string _RouteGeneralErrorMsg2 = "Route error";
        private const string _TariffGeneralErrorMsg1 = "Get tariff error: {0}";
        private const string _TariffGeneralErrorMsg2 = "Get tariff error";
        private const string _ErrorInParametersErrorMsg = "Error in parameters, calculation failed";
        private const string _NotSuportedErrorMsg = "Not implemented";
        private const string _UnknownErrorErrorMsg = "Unknown error";
        private const string _CommunicationErrorErrorMsg1 = "Communication exception: {0}";
        private const string _CommunicationErrorErrorMsg2 = "Communication exception";
        private const string _NoDataReceived = "Null object received";

        #endregion Error messages

        /// <summary>
        /// Получить сообщение об ошибке 
        /// </summary>
        /// <param name="calcResult">Результат расчета</param>
        /// <param name="ex">Иключение</param>
        /// <returns></returns>
        public static string GetResultConsObjErrorMessage(ResultCalculationEnum calcResult, Exception ex = null)
        {
            // Left empty for Ok, so callers get an empty string on success.
            string errorMessage = string.Empty;
            switch (calcResult)
            {
                case ResultCalculationEnum.Ok:
                    break;
                // Without an exception, this method returns its own explanatory sentence. The
                // tariff and route methods fall back to just "Error".
                case ResultCalculationEnum.ErrorFault:
                    if (ex != null)
                        errorMessage = string.Format("{0}: {1}", _FaultErrorMsg, ex.Message.ToString());
                    else
                        errorMessage = "Fault exception missing, can't get error message";
                    break;
                // The "Calculate error" prefix marks a failure of the main calculation. For
                // example, Message "Timeout" gives "Calculate error: Timeout".
                case ResultCalculationEnum.ErrorInnerException:
                    if (ex != null)
                        errorMessage = string.Format(_ConsGeneralErrorMsg1, ex.Message);
                    else
                        errorMessage = _ConsGeneralErrorMsg2;
                    break;
                // Communication failures produce the same text in all three methods.
                case ResultCalculationEnum.ErrorCommunication:
                    if (ex != null)
                        errorMessage = string.Format(_CommunicationErrorErrorMsg1, ex.Message);
                    else
                        errorMessage = _CommunicationErrorErrorMsg2;
                    break;
                // This case and the next two ignore ex, so an exception passed with them does not
                // appear in the message.
                case ResultCalculationEnum.ErrorInParameters:
                    errorMessage = _ErrorInParametersErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorNotSupported:
                    errorMessage = _NotSuportedErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorResultIsNull:
                    errorMessage = _NoDataReceived;
                    break;
                // Any enum value not listed above, including one added later, gives "Unknown
                // error".
                default:
                    errorMessage = _UnknownErrorErrorMsg;
                    break;
            }
            return errorMessage;
        }
        /// <summary>
        /// Получить сообщение об ошибке
        /// </summary>
        /// <param name="calcResult">Результат расчета</param>
        /// <param name="ex">Иключение</param>
        /// <returns></returns>
        public static string GetTariffErrorMessage(ResultCalculationEnum calcResult, Exception ex = null)
        {
            string errorMessage = string.Empty;
            switch (calcResult)
            {
                case ResultCalculationEnum.Ok:
                    break;
                case ResultCalculationEnum.ErrorFault:
                    // For example, an exception with Message "Timeout" gives "Error: Timeout".
                    // With no exception, only "Error" is returned.
                    errorMessage = ex != null ? string.Format("{0}: {1}", _FaultErrorMsg, ex.Message) : _FaultErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorInnerException:
                    // Uses the tariff prefix, for example "Get tariff error: Timeout", or "Get
                    // tariff error" alone when ex is null.
                    if (ex != null)
                        errorMessage = string.Format(_TariffGeneralErrorMsg1, ex.Message);
                    else
                        errorMessage = _TariffGeneralErrorMsg2;
                    break;
                case ResultCalculationEnum.ErrorCommunication:
                    if (ex != null)
                        errorMessage = string.Format(_CommunicationErrorErrorMsg1, ex.Message);
                    else
                        errorMessage = _CommunicationErrorErrorMsg2;
                    break;
                case ResultCalculationEnum.ErrorInParameters:
                    errorMessage = _ErrorInParametersErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorNotSupported:
                    errorMessage = _NotSuportedErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorResultIsNull:
                    errorMessage = _NoDataReceived;
                    break;
                default:
                    errorMessage = _UnknownErrorErrorMsg;
                    break;
            }
            return errorMessage;
        }
        /// <summary>
        /// Получить сообщение об ошибке
        /// </summary>
        /// <param name="calcResult">Результат расчета</param>
        /// <param name="ex">Иключение</param>
        /// <returns></returns>
        public static string GetResultRouteObjErrorMessage(ResultCalculationEnum calcResult, Exception ex = null)
        {
            string errorMessage = string.Empty;
            switch (calcResult)
            {
                case ResultCalculationEnum.Ok:
                    break;
                case ResultCalculationEnum.ErrorFault:
                    // Unlike the other two methods, this uses ex.ToString(). The text therefore
                    // carries the exception type and stack trace as well as the message.
                    if (ex != null)
                        errorMessage = string.Format("{0}: {1}", _FaultErrorMsg, ex.ToString());
                    else
                        errorMessage = _FaultErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorInnerException:
                    // Uses the route prefix, for example "Route error: Timeout", or "Route error"
                    // alone when ex is null.
                    if (ex != null)
                        errorMessage = string.Format(_RouteGeneralErrorMsg1, ex.Message);
                    else
                        errorMessage = _RouteGeneralErrorMsg2;
                    break;
                case ResultCalculationEnum.ErrorCommunication:
                    if (ex != null)
                        errorMessage = string.Format(_CommunicationErrorErrorMsg1, ex.Message);
                    else
                        errorMessage = _CommunicationErrorErrorMsg2;
                    break;
                case ResultCalculationEnum.ErrorInParameters:
                    errorMessage = _ErrorInParametersErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorNotSupported:
                    errorMessage = _NotSuportedErrorMsg;
                    break;
                case ResultCalculationEnum.ErrorResultIsNull:
                    errorMessage = _NoDataReceived;
                    break;
                default:
                    errorMessage = _UnknownErrorErrorMsg;
                    break;
            }
            return errorMessage;
        }
    }
}

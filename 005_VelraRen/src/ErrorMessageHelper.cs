/*
 * Turns a calculation result code, plus an optional exception, into a short English message: one
 * method for consignment calculation and one for tariff requests. Both return an empty string for
 * the default result value and "Unknown error" for any code not listed. They differ only in the
 * general-error wording and in ErrorFault without an exception.
 */
using System;

namespace FenviTo
{
    static class ErrorMessageHelper
    {
        private const string _FaultErrorMsg = "Error";
        /// <summary>
        /// The {0} placeholder receives the exception message; the matching ...2 text is used when
        /// no exception is given.
        /// </summary>
        private const string _ConsGeneralErrorMsg1 = "Calculate error: {0}";
        private const string _ConsGeneralErrorMsg2 = "Calculate error";
        private const string _TariffGeneralErrorMsg1 = "Get tariff error: {0}";
        private const string _TariffGeneralErrorMsg2 = "Get tariff error";
        private const string _ErrorInParametersErrorMsg = "Error in parameters, calculation failed";
        private const string _NotSuportedErrorMsg = "Not implemented";
        private const string _UnknownErrorErrorMsg = "Unknown error";
        private const string _CommunicationErrorErrorMsg1 = "Communication exception: {0}";
        private const string _CommunicationErrorErrorMsg2 = "Communication exception";
        private const string _NoDataReceived = "Null object received";

        /// <summary>
        /// When ex is supplied, its Message is inserted for ErrorFault, ErrorInnerException and
        /// ErrorCommunication. For example, ErrorInnerException with the message "timeout" gives
        /// "Calculate error: timeout". The other codes ignore ex.
        /// </summary>
        public static string GetResultConsObjErrorMessage(ResultCalculationEnum calcResult, Exception ex = null)
        {
            string res = string.Empty;

            switch (calcResult)
            {
                // Matches the enum's zero value. C# case labels must be distinct, so no other
                // listed case has that value.
                case default(ResultCalculationEnum):
                    break;

                case ResultCalculationEnum.ErrorFault:
                    {
                        res = ex != null ? $"{_FaultErrorMsg}: {ex.Message}" : _FaultErrorMsg;
                    }
                    break;

                case ResultCalculationEnum.ErrorInnerException:
                    {
                        if (ex != null)
                            res = string.Format(_ConsGeneralErrorMsg1, ex.Message);
                        else
                            res = _ConsGeneralErrorMsg2;
                    }
                    break;

                case ResultCalculationEnum.ErrorCommunication:
                    {
                        if (ex != null)
                            res = string.Format(_CommunicationErrorErrorMsg1, ex.Message);
                        else
                            res = _CommunicationErrorErrorMsg2;
                    }
                    break;

                case ResultCalculationEnum.ErrorInParameters:
                    {
                        res = _ErrorInParametersErrorMsg;
                    }
                    break;

                case ResultCalculationEnum.ErrorNotSupported:
                    {
                        res = _NotSuportedErrorMsg;
                    }
                    break;

                case ResultCalculationEnum.ErrorResultIsNull:
                    {
                        res = _NoDataReceived;
                    }
                    break;

                default:
                    {
                        res = _UnknownErrorErrorMsg;
                    }
                    break;
            }

            return res;
        }

        /// <summary>
        /// Same mapping as GetResultConsObjErrorMessage, except that inner exceptions read "Get
        /// tariff error", and ErrorFault without ex returns a fixed explanatory text instead of
        /// plain "Error".
        /// </summary>
        public static string GetTariffErrorMessage(ResultCalculationEnum calcResult, Exception ex = null)
        {
            string res = string.Empty;

            switch (calcResult)
            {
                case default(ResultCalculationEnum):
                    break;

                case ResultCalculationEnum.ErrorFault:
                    {
                        if (ex != null)
                        {
                            res = $"{_FaultErrorMsg}: {ex.Message}";
                        }
                        else
                            res = "Fault exception missing, can't get error message";
                    }
                    break;

                case ResultCalculationEnum.ErrorInnerException:
                    {
                        if (ex != null) 
                            res = string.Format(_TariffGeneralErrorMsg1, ex.Message);
                        else
                            res = _TariffGeneralErrorMsg2;
                    }
                    break;

                case ResultCalculationEnum.ErrorCommunication:
                    {
                        if (ex != null)
                            res = string.Format(_CommunicationErrorErrorMsg1, ex.Message);
                        else
                            res = _CommunicationErrorErrorMsg2;
                    }
                    break;

                case ResultCalculationEnum.ErrorInParameters:
                    {
                        res = _ErrorInParametersErrorMsg;
                    }
                    break;

                case ResultCalculationEnum.ErrorNotSupported:
                    {
                        res = _NotSuportedErrorMsg;
                    }
                    break;

                case ResultCalculationEnum.ErrorResultIsNull:
                    {
                        res = _NoDataReceived;
                    }
                    break;

                default:
                    {
                        res = _UnknownErrorErrorMsg;
                    }
                    break;
            }

            return res;
        }
    }
}

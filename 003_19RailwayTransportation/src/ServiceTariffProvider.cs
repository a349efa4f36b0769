/*
 * Calls a remote tariff calculation service and reports the outcome as a bool, with the result in
 * an out parameter. Each public method builds a fresh client from the configured address through
 * the static factory, converts its light objects to service types with TypesConverter, and passes
 * the stored instance info on every call. The calculation methods convert an accepted reply back
 * to light objects. Exceptions raised inside each method's try block are caught, turned by
 * ErrorMessageHelper into the text kept in ErrorMessage, logged through the injected action, and
 * end in false. ErrorMessage is cleared when each method starts, and the client is aborted in a
 * finally block whether or not the call succeeded.
 */
using System;
using System.ServiceModel;
using TMCalcExtended.LightObj;

namespace TMCalcExtended
{
    class ServiceTariffProvider
    {
        /// <summary>
        /// Receives a label plus the exception's full ToString(). It is invoked only from catch
        /// blocks, so a rejected result that throws nothing is never logged.
        /// </summary>
        System.Action<string> _logingAction;
        /// <summary>
        /// Passed unchanged as an argument to every service call made by this class.
        /// </summary>
        ServiceTariffProviderProxy.InstanceInfo _instInfo;
        private string _errorMessage;
        /// <summary>
        /// Empty after a successful call; otherwise the ErrorMessageHelper text for the latest
        /// failure. The methods write the backing field directly, and each call overwrites it.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set { _errorMessage = value; }
        }

        /// <summary>
        /// Only stores both arguments. Nothing connects here; each method creates and discards its
        /// own client.
        /// </summary>
        public ServiceTariffProvider(System.Action<string> logAct, ServiceTariffProviderProxy.InstanceInfo instInfo)
        {
            _instInfo = instInfo;
            _logingAction = logAct;
        }

        /// <summary>
        /// Builds a new client over BasicHttpBinding for the given address; the channel opens on
        /// the first operation call. Open, send and receive may each take up to 10 minutes, closing
        /// up to 10 seconds, and the received-message and buffer-pool limits are 1,000,000 bytes.
        /// </summary>
        public static ServiceTariffProviderProxy.TMCalcServiceClient TariffProviderClientFactory(string tmCalcServiceUri)
        {
            EndpointAddress endPoint = new EndpointAddress(tmCalcServiceUri);
            BasicHttpBinding binding = new BasicHttpBinding()
            {
                CloseTimeout = TimeSpan.FromSeconds(10),
                OpenTimeout = TimeSpan.FromMinutes(10),
                ReceiveTimeout = TimeSpan.FromMinutes(10),
                SendTimeout = TimeSpan.FromMinutes(10),
                MaxBufferPoolSize = 1000000,
                MaxReceivedMessageSize = 1000000,
            };

            return new ServiceTariffProviderProxy.TMCalcServiceClient(binding, endPoint);
        }


        /// <summary>
        /// Asks the service for a route on onDate. It returns true and fills calculatedRoute only
        /// when the reply is flagged OK. On a rejected reply or any caught exception it returns
        /// false, leaves calculatedRoute null and sets ErrorMessage.
        /// </summary>
        public bool CalcRoute(DateTime onDate, RouteHeaderLight routeLight, out RouteLight calculatedRoute)
        {
            _errorMessage = string.Empty;
            bool res=false;
            calculatedRoute = null;
            // Declared outside the try so the finally block can reach it. It stays null if the
            // factory throws, which the null-conditional Abort allows.
            ServiceTariffProviderProxy.TMCalcServiceClient trpService = null;
            try
            {
                trpService = TariffProviderClientFactory(AppConfig.TMCalcServiceAdress);
                // Conversion runs inside the try, so a converter failure ends up in the catch
                // blocks instead of reaching the caller.
                var routeHeader = TypesConverter.ConvertToTariffRouteHeader(routeLight);
                // This method always requests the shortest formation plan, overriding whatever the
                // converter set.
                routeHeader.TypeFormation = LordaLia.Tariff.TariffProviderContracts.FormationPlanEnum.Shortest;
                var routeCalcRes= trpService.CalculateRoute(onDate, routeHeader, _instInfo, "uk-UA");

                if(routeCalcRes.IsResaltOk)
                {
                    res = true;
                    // The conversion uses the calculation date reported by the service, not the
                    // requested onDate; CalcRouteCons passes onDate instead.
                    calculatedRoute = TypesConverter.ConvertFromTariffRoute(routeCalcRes.CalculationOnDate, routeCalcRes.Route);
                }
                else
                {
                    res=false;
                    // A rejected reply is reported as a parameter error with no exception
                    // attached.
                    _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorInParameters, null);
                }

                // The finally block runs before this return, so even a successful call ends with
                // Abort rather than Close.
                return res;
            }
            catch (FaultException fex)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorFault, fex);
                _logingAction.Invoke("Fault exception: " + fex.ToString());
            }
            catch (System.NotImplementedException notImpEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, notImpEx);
                _logingAction.Invoke("Not implemented exception: " + notImpEx.ToString());
            }
            catch (System.Reflection.TargetInvocationException targInvEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorCommunication, targInvEx);
                _logingAction.Invoke("Target invocation exception: " + targInvEx.ToString());
            }
            catch (CommunicationException cex) /* All communication exceptions inherit from CommunicationException. */
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorCommunication, cex);
                _logingAction.Invoke("Communication exception: " + cex.ToString());
            }
            catch (TimeoutException toex)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorCommunication, toex);
                _logingAction.Invoke("Timeout exception: " + toex.ToString());
            }
            catch (Exception ex)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
                _logingAction.Invoke("CalcRoute error: " + ex.ToString());
            }
            finally
            {
                // Abort ends the channel at once and does not throw on a faulted channel, which
                // Close can do after the failures caught above.
                trpService?.Abort();
            }

            // Reached only after a handled exception, because every path without an exception
            // returns from inside the try.
            return false;
        }

        /// <summary>
        /// Same flow and error handling as CalcRoute, for a consignment route. It keeps the
        /// formation type set by the converter and converts the reply using the requested onDate.
        /// </summary>
        public bool CalcRouteCons(DateTime onDate, RouteHeaderConsLight routeConsLight, out TMCalcExtended.LightObj.RouteConsLight calculatedRouteCons)
        {
            _errorMessage = string.Empty;
            bool res = false;
            calculatedRouteCons = null;
            ServiceTariffProviderProxy.TMCalcServiceClient trpService = null;
            try
            {
                trpService = TariffProviderClientFactory(AppConfig.TMCalcServiceAdress);
                var routeHeader = TypesConverter.ConvertToTariffRouteHeader(routeConsLight);
                var routeCalcRes = trpService.CalculateRouteCons(onDate, routeHeader, _instInfo, "uk-UA");

                // Closes the client before the reply is examined. If Close throws, the reply is
                // dropped and the catch blocks return false; the Abort in finally then acts on a
                // client that is already closed.
                trpService?.Close();

                if (routeCalcRes.IsResaltOk)
                {
                    res = true;
                    calculatedRouteCons = TypesConverter.ConvertFromTariffRoute(onDate, routeCalcRes.Route);
                }
                else
                {
                    // A rejected reply gets a parameter-error message and returns false, with
                    // nothing logged.
                    _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters, null);
                }

                return res;
            }
            catch (FaultException fex)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorFault, fex);
                _logingAction.Invoke("Fault exception: " + fex.ToString());
            }
            catch (System.NotImplementedException notImpEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, notImpEx);
                _logingAction.Invoke("Not implemented exception: " + notImpEx.ToString());
            }
            catch (System.Reflection.TargetInvocationException targInvEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorCommunication, targInvEx);
                _logingAction.Invoke("Target invocation exception: " + targInvEx.ToString());
            }
            catch (CommunicationException cex) /* All communication exceptions inherit from CommunicationException. */
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorCommunication, cex);
                _logingAction.Invoke("Communication exception: " + cex.ToString());
            }
            catch (TimeoutException toex)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorCommunication, toex);
                _logingAction.Invoke("Timeout exception: " + toex.ToString());
            }
            catch (Exception ex)
            {
                _errorMessage = ErrorMessageHelper.GetResultRouteObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
                _logingAction.Invoke("CalcRoute error: " + ex.ToString());
            }
            finally
            {
                trpService?.Abort();
            }

            return false;
        }
        /// <summary>
        /// Sends one converted consignment to the service's CalculateCons operation for onDate,
        /// without a route. Every branch builds its message with the consignment helper.
        /// </summary>
        public bool CalcCons(DateTime onDate, ConsLight cons, out ConsCalcResult calculatedCons)
        {
            _errorMessage = string.Empty;
            bool res = false;
            calculatedCons = null;
            ServiceTariffProviderProxy.TMCalcServiceClient trpService = null;
            try
            {
                trpService = TariffProviderClientFactory(AppConfig.TMCalcServiceAdress);
                var consignment = TypesConverter.ConvertToTariffConsignment(cons);
                // The third argument is null here, as is the matching argument in
                // CalcConsWithRoute.
                var calcResult = trpService.CalculateCons(onDate, consignment, null, _instInfo, "uk-UA");

                if(calcResult.IsResaltOk)
                {
                    res = true;
                    // The whole service result object goes to the converter, not only one field of
                    // it.
                    calculatedCons = TypesConverter.ConvertFromTariffConsCalcResultExt(calcResult);
                }
                else
                {
                    res = false;
                    _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters, null);
                }

                return res;
            }
            catch (FaultException fex)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, fex);
                _logingAction.Invoke("Fault exception: " + fex.ToString());
            }
            catch (System.NotImplementedException notImpEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, notImpEx);
                _logingAction.Invoke("Not implemented exception: " + notImpEx.ToString());
            }
            catch (System.Reflection.TargetInvocationException targInvEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, targInvEx);
                _logingAction.Invoke("Target invocation exception: " + targInvEx.ToString());
            }
            catch (CommunicationException cex) /* All communication exceptions inherit from CommunicationException. */
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, cex);
                _logingAction.Invoke("Communication exception: " + cex.ToString());
            }
            catch (TimeoutException toex)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, toex);
                _logingAction.Invoke("Timeout exception: " + toex.ToString());
            }
            catch (Exception ex)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
                _logingAction.Invoke("CalcCons error: " + ex.ToString());
            }
            finally
            {
                trpService?.Abort();
            }
            return false;
        }
        /// <summary>
        /// Like CalcCons, but also sends a route of the type CalcRouteCons returns, converted back
        /// to the service type first.
        /// </summary>
        public bool CalcConsWithRoute(DateTime onDate, ConsLight cons, RouteConsLight rt, out ConsCalcResult calculatedCons)
        {
            _errorMessage = string.Empty;
            calculatedCons = null;
            bool res = false;
            ServiceTariffProviderProxy.TMCalcServiceClient trpService = null;
            try
            {
                trpService = TariffProviderClientFactory(AppConfig.TMCalcServiceAdress);
                var consignment = TypesConverter.ConvertToTariffConsignment(cons);
                // Converting rt inside the try means a bad route object makes the method return
                // false rather than throw to the caller.
                var routeCon = TypesConverter.ConvertToTariffRouteCons(rt);
                var calcResult = trpService.CalculateConsWithRoute(onDate, consignment, routeCon, null, _instInfo, "uk-UA");

                if (calcResult.IsResaltOk)
                {
                    res = true;
                    calculatedCons = TypesConverter.ConvertFromTariffConsCalcResultExt(calcResult);
                }
                else
                {
                    res = false;
                    _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters, null);
                }

                return res;
            }
            catch (FaultException fex)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, fex);
                _logingAction.Invoke("Fault exception: " + fex.ToString());
            }
            catch (System.NotImplementedException notImpEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, notImpEx);
                _logingAction.Invoke("Not implemented exception: " + notImpEx.ToString());
            }
            catch (System.Reflection.TargetInvocationException targInvEx)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, targInvEx);
                _logingAction.Invoke("Target invocation exception: " + targInvEx.ToString());
            }
            catch (CommunicationException cex) /* All communication exceptions inherit from CommunicationException. */
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, cex);
                _logingAction.Invoke("Communication exception: " + cex.ToString());
            }
            catch (TimeoutException toex)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, toex);
                _logingAction.Invoke("Timeout exception: " + toex.ToString());
            }
            catch (Exception ex)
            {
                _errorMessage = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
                _logingAction.Invoke("CalcCons error: " + ex.ToString());
            }
            finally
            {
                trpService?.Abort();
            }

            return false;
        }

        /// <summary>
        /// Fetches the service's tariff codes. Success only requires a non-null array, so an empty
        /// array still returns true.
        /// </summary>
        public bool GetTariffCodes(out LordaLia.Tariff.TariffProviderContracts.CodeTariff[] codes)
        {
            _errorMessage = string.Empty;
            codes = null;
            bool res=false;
            ServiceTariffProviderProxy.TMCalcServiceClient trpService = null;
            try
            {
                trpService = TariffProviderClientFactory(AppConfig.TMCalcServiceAdress);
                // If this call throws, codes keeps the null assigned above.
                codes = trpService.GetTariffCodes(_instInfo, "uk-UA");

                if(codes!=null)
                {
                    res = true;
                }
                else
                {
                    res = false;
                    // A null reply is reported as ErrorResultIsNull, not as the parameter error
                    // used by the calculation methods.
                    _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorResultIsNull, null);
                }

                return res;
            }
            catch (FaultException fex)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorFault, fex);
                _logingAction.Invoke("Fault exception: " + fex.ToString());
            }
            catch (System.NotImplementedException notImpEx)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorNotSupported, notImpEx);
                _logingAction.Invoke("Not implemented exception: " + notImpEx.ToString());
            }
            catch (System.Reflection.TargetInvocationException targInvEx)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorCommunication, targInvEx);
                _logingAction.Invoke("Target invocation exception: " + targInvEx.ToString());
            }
            catch (CommunicationException cex) /* All communication exceptions inherit from CommunicationException. */
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorCommunication, cex);
                _logingAction.Invoke("Communication exception: " + cex.ToString());
            }
            catch (TimeoutException toex)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorCommunication, toex);
                _logingAction.Invoke("Timeout exception: " + toex.ToString());
            }
            catch (Exception ex)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
                _logingAction.Invoke("GetTariffCodes error: " + ex.ToString());
            }
            finally
            {
                trpService?.Abort();
            }

            return false;
        }


        /// <summary>
        /// Reads calculation counters from the service. Unlike the other service calls here, it
        /// passes only the instance info and no culture string.
        /// </summary>
        public bool GetCalcCount(out ServiceTariffProviderProxy.CalcCountInfo calcCount)
        {
            _errorMessage = string.Empty;
            // Filled with an empty instance outside the try, so the out value is never null. A
            // caller gets this default object on any failure, and it is replaced only by a
            // non-null reply.
            calcCount = new ServiceTariffProviderProxy.CalcCountInfo();
            bool res = false;
            ServiceTariffProviderProxy.TMCalcServiceClient trpService = null;
            try
            {
                trpService = TariffProviderClientFactory(AppConfig.TMCalcServiceAdress);
                var calcCounts = trpService.GetClientCalculationCount(_instInfo);

                if(calcCounts!=null)
                {
                    calcCount = calcCounts;
                    res = true;
                }
                else
                {
                    res = false;
                    _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorResultIsNull, null);
                }

                return res;
            }
            catch (FaultException fex)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorFault, fex);
                _logingAction.Invoke("Fault exception: " + fex.ToString());
            }
            catch (System.NotImplementedException notImpEx)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorNotSupported, notImpEx);
                _logingAction.Invoke("Not implemented exception: " + notImpEx.ToString());
            }
            catch (System.Reflection.TargetInvocationException targInvEx)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorCommunication, targInvEx);
                _logingAction.Invoke("Target invocation exception: " + targInvEx.ToString());
            }
            catch (CommunicationException cex) /* All communication exceptions inherit from CommunicationException. */
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorCommunication, cex);
                _logingAction.Invoke("Communication exception: " + cex.ToString());
            }
            catch (TimeoutException toex)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorCommunication, toex);
                _logingAction.Invoke("Timeout exception: " + toex.ToString());
            }
            catch (Exception ex)
            {
                _errorMessage = ErrorMessageHelper.GetTariffErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
                _logingAction.Invoke("GetTariffCodes error: " + ex.ToString());
            }
            finally
            {
                trpService?.Abort();
            }

            return false;
        }
    }
}

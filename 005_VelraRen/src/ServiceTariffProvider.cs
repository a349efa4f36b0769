/*
 * Wraps calls to a remote tariff calculation service and catches exceptions raised while
 * converting data or calling the service. Each method builds a fresh TMCalcServiceClient for
 * AppConfig.TmCalcServiceAdress and converts local types with TypesConverter. It then calls the
 * service with the stored InstanceInfo and the "uk-UA" culture name, and tears the client down
 * afterwards. Success is reported through a bool or a non-null return plus out values. On failure,
 * outputs stay at their defaults, errorMsg receives ErrorMessageHelper text, and a short line goes
 * to the logging delegate. No client is kept between calls, so an instance holds only the delegate
 * and the InstanceInfo.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using FenviTo.ServiceTariffProviderProxy;
using LordaLia.Tariff.TariffProviderContracts;

namespace FenviTo
{
	internal class ServiceTariffProvider
	{
		private readonly Action<string> _logingAction;
		private readonly InstanceInfo _instInfo;

		/// <summary>
		/// Builds a new basic-HTTP client that WCF opens implicitly on its first call. Closing may
		/// take up to 10 seconds, while opening, sending and receiving each allow up to 10 minutes.
		/// Both the buffer pool and the largest accepted message are capped at 1,000,000 bytes, so
		/// a larger response is rejected by WCF instead of being read.
		/// </summary>
		public static TMCalcServiceClient TariffProviderClientFactory(string tmCalcServiceUri)
		{
			EndpointAddress endpointAddress = new EndpointAddress(tmCalcServiceUri);
			return new TMCalcServiceClient(new BasicHttpBinding
			{
				CloseTimeout = TimeSpan.FromSeconds(10),
				OpenTimeout = TimeSpan.FromMinutes(10),
				ReceiveTimeout = TimeSpan.FromMinutes(10),
				SendTimeout = TimeSpan.FromMinutes(10),
				MaxBufferPoolSize = 1000000,
				MaxReceivedMessageSize = 1000000
			}, endpointAddress);
		}

		/// <summary>
		/// The delegate is invoked directly in every catch clause, so it must not be null.
		/// Otherwise the logging call would throw out of the handler. instInfo is sent unchanged
		/// with each service request.
		/// </summary>
		public ServiceTariffProvider(Action<string> logAct, InstanceInfo instInfo)
		{
			_instInfo = instInfo;
			_logingAction = logAct;
		}

		/// <summary>
		/// Returns true only when the service reports IsResaltOk; calculatedRoute is then the
		/// service's own Route object, not a converted local type. A result that is not ok yields
		/// ErrorInParameters text and false.
		/// </summary>
		public bool CalcRoute(DateTime onDate, RouteHeaderLight routeLight, out Route calculatedRoute, out string errorMsg)
		{
			bool result = false;
			calculatedRoute = null;
			errorMsg = "";
			TMCalcServiceClient clientTP = null;
			try
			{
                // Conversion happens before the client exists. If it throws, clientTP is still
                // null and the finally block has nothing to abort.
                LordaLia.Tariff.TariffProviderContracts.RouteHeader rt = TypesConverter.ConvertToTariffRouteHeader(routeLight);
                clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress);
				RouteCalcResult routeCalcRes = clientTP.CalculateRoute(onDate, rt, _instInfo, "uk-UA");
				// IsResaltOk is the only field checked before the route is taken.
				if (routeCalcRes.IsResaltOk)
				{
					result = true;
					calculatedRoute = routeCalcRes.Route;
				}
				else
				{
					errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters);
				}
			}
			catch (FaultException ex)
			{
				// FaultException must come before the CommunicationException clause because it
				// derives from it, and the later clause would otherwise swallow it. The remaining
				// clauses map NotImplementedException to ErrorNotSupported; TargetInvocation,
				// Communication and Timeout to ErrorCommunication; and anything else to
				// ErrorInnerException. Each also logs the exception message with a prefix.
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("CalcRoute error: " + ex.Message);
			}
			finally
			{
				// Abort tears the channel down without a closing handshake and runs on both
				// success and failure. The null check covers failures that occur before the client
				// was built.
				clientTP?.Abort();
			}
			return result;
		}

		/// <summary>
		/// Same pattern as CalcRoute, except the service route is converted back with
		/// ConvertFromTariffRoute using onDate. Callers therefore receive a RouteConsLight rather
		/// than the service type.
		/// </summary>
		public bool CalcRouteCons(DateTime onDate, RouteHeaderConsLight routeConsLight, out RouteConsLight calculatedRouteCons, out string errorMsg)
		{
			bool result = false;
			calculatedRouteCons = null;
			errorMsg = "";
			TMCalcServiceClient clientTP = null;
			try
			{
				// Here the client is created before the conversion, so a conversion exception
				// still leaves a client for the finally block to abort.
				clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress);
				RouteHeaderCons rt = TypesConverter.ConvertToTariffRouteHeader(routeConsLight);
				RouteConsCalcResult routeConsCalcRes = clientTP.CalculateRouteCons(onDate, rt, _instInfo, "uk-UA");
				if (routeConsCalcRes.IsResaltOk)
				{
					result = true;
					calculatedRouteCons = TypesConverter.ConvertFromTariffRoute(onDate, routeConsCalcRes.Route);
				}
				else
				{
					errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters);
				}
			}
			catch (FaultException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("CalcRoute error: " + ex.Message);
			}
			finally
			{
				clientTP?.Abort();
			}
			return result;
		}

		/// <summary>
		/// Unlike the route methods, a null service result is handled explicitly and reported as
		/// ErrorResultIsNull. A non-null result whose IsResaltOk is false gets ErrorInParameters
		/// instead. On success, the service's extended result object is returned as is.
		/// </summary>
		public bool CalcCons(DateTime onDate, ConsLight cons, out ConsCalcResultExt calculatedCons, out string errorMsg)
		{
			bool result = false;
			calculatedCons = null;
			errorMsg = "";
			TMCalcServiceClient clientTP = null;
			try
			{
				clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress);
				Consignment serviceCons = TypesConverter.ConvertToTariffConsignment(cons);
				ConsCalcResultExt consCalcRes = clientTP.CalculateCons(onDate, serviceCons, null, _instInfo, "uk-UA");
				if (consCalcRes != null)
				{
					if (consCalcRes.IsResaltOk)
					{
						result = true;
						calculatedCons = consCalcRes;
					}
					else
					{
						errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters);
					}
				}
				else
				{
					errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorResultIsNull);
				}
			}
			catch (FaultException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("CalcCons error: " + ex.Message);
			}
			finally
			{
				clientTP?.Abort();
			}
			return result;
		}

		/// <summary>
		/// Like CalcCons, but also sends a caller-supplied route converted with
		/// ConvertToTariffRouteCons, so the service calculates against that route. Both conversions
		/// run after the client is created. If either fails, control reaches the catch clauses with
		/// result still false.
		/// </summary>
		public bool CalcConsWithRoute(DateTime onDate, ConsLight cons, RouteConsLight rt, out ConsCalcResultExt calculatedCons, out string errorMsg)
		{
			bool result = false;
			errorMsg = "";
			calculatedCons = null;
			TMCalcServiceClient clientTP = null;
			try
			{
				clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress);
                Consignment consignment = TypesConverter.ConvertToTariffConsignment(cons);
				RouteCons serviceRoute = TypesConverter.ConvertToTariffRouteCons(rt);
				ConsCalcResultExt calcCons = clientTP.CalculateConsWithRoute(onDate, consignment, serviceRoute, null, _instInfo, "uk-UA");
				if (calcCons != null)
				{
					if (calcCons.IsResaltOk)
					{
						result = true;
						calculatedCons = calcCons;
					}
					else
					{
						errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInParameters);
					}
				}
				else
				{
					errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorResultIsNull);
				}
			}
			catch (FaultException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("CalcConsWithRoute error: " + ex.Message);
			}
			finally
			{
				clientTP?.Abort();
			}
			return result;
		}

		/// <summary>
		/// A null array from the service counts as failure with ErrorResultIsNull. An empty array
		/// counts as success and returns true with zero codes.
		/// </summary>
		public bool GetTariffCodes(out CodeTariff[] codes, out string errorMsg)
		{
			codes = null;
			bool result = false;
			errorMsg = string.Empty;
			TMCalcServiceClient clientTP = null;
			try
			{
				clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress);
				CodeTariff[] codesRes = clientTP.GetTariffCodes(_instInfo, "uk-UA");
				if (codesRes != null)
				{
					codes = codesRes;
					result = true;
				}
				else
				{
					errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorResultIsNull);
				}
			}
			catch (FaultException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("GetTariffCodes error: " + ex.Message);
			}
			finally
			{
				clientTP?.Abort();
			}
			return result;
		}

		/// <summary>
		/// Returns the state object itself instead of a bool. Null means failure, and errorMsg then
		/// holds either ErrorResultIsNull text or a mapped exception message.
		/// </summary>
		public ProductManagerState GetManagerState(out string errorMsg)
		{
			ProductManagerState result = null;
			errorMsg = string.Empty;
			try
			{
				// Uses a using block instead of try/finally with Abort, so the client is disposed,
				// which for a WCF ClientBase closes it. An exception raised while closing is
				// thrown inside the try and reaches the same catch clauses.
				using (TMCalcServiceClient clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress))
				{
					ProductManagerState calcCons = clientTP.GetProductManagerState(_instInfo);
					if (calcCons != null)
					{
						result = calcCons;
						// Returning from inside the using block still disposes the client before
						// the value reaches the caller.
						return result;
					}
					errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorResultIsNull);
					return result;
				}
			}
			catch (FaultException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("GetManagerState error: " + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Has no error output, so failures are visible only in the log. After an exception the
		/// caller receives the default CalcCountInfo constructed here.
		/// </summary>
		public CalcCountInfo GetClientCalculationCount()
		{
			CalcCountInfo result = new CalcCountInfo();
			string errorMsg = string.Empty;
			try
			{
				using (TMCalcServiceClient clientTP = TariffProviderClientFactory(AppConfig.TmCalcServiceAdress))
				{
					// On success, the service's object replaces the default one, even when the
					// service returns null.
					result = clientTP.GetClientCalculationCount(_instInfo);
				}
			}
			catch (FaultException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorFault, ex);
				_logingAction("Fault exception: " + ex.Message);
			}
			catch (NotImplementedException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorNotSupported, ex);
				_logingAction("Not implemented exception: " + ex.Message);
			}
			catch (TargetInvocationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Target invocation exception: " + ex.Message);
			}
			catch (CommunicationException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Communication exception: " + ex.Message);
			}
			catch (TimeoutException ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorCommunication, ex);
				_logingAction("Timeout exception: " + ex.Message);
			}
			catch (Exception ex)
			{
				errorMsg = ErrorMessageHelper.GetResultConsObjErrorMessage(ResultCalculationEnum.ErrorInnerException, ex);
				_logingAction("GetClientCalculationCount error: " + ex.Message);
			}
			return result;
		}
	}
}

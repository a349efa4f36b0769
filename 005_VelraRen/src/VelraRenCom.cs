/*
 * Exposes the rate calculator to COM clients through IVelraRenCom. Each request converts its
 * COM-side input into a light object and hands it to the VelraRenImpl owned by this instance. The
 * impl's output is then converted back into COM types. Outcomes come back as Result*Com objects
 * that carry the data, a success flag and an error message, so impl failures reach the caller as
 * values rather than exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo {
  [ComVisible(true)]
  [Guid("d3873034-ec76-408d-b3bc-fc3e59df1fe6"), ProgId("VELRAREN"),
    ClassInterface(ClassInterfaceType.None) ]
  public class VelraRenCom : IVelraRenCom {

    /// <summary>
    /// Created once in the constructor, so each COM object has its own VelraRenImpl and, with it,
    /// its own tariff provider.
    /// </summary>
    private VelraRenImpl _calcImpl;
    public VelraRenCom() {
      _calcImpl = new VelraRenImpl();
    }

    //Rate calculation requests
    public ResultConsCom CalculateCons(ConsCom cons) {
      ResultConsCom res = null;
      string errorMsg = "Unknown";
      ConsLight cons_light = null;
      FenviTo.ServiceTariffProviderProxy.ConsCalcResultExt cRes;
      try {
        cons_light = TypesConverter.ConvertToConsLight(cons);
      } catch (Exception exc) {
        // A conversion failure ends the call with a failed result; the inner exception's message,
        // when present, is appended after a tab.
        errorMsg = string.Format("Error converting to light obj:{0}", exc.Message);
        if (exc.InnerException != null) { errorMsg += "\t" + exc.InnerException.Message; }
        res = new ResultConsCom(null, false, errorMsg);
        return res;
      }
      if (_calcImpl.CalculateCons(cons_light, out cRes, out errorMsg)) {
        // On success the tariff result is converted twice: from the provider type to the internal
        // type, then to the COM type.
        res = new ResultConsCom(TypesConverter.ConvertToConsCalcResultCom(TypesConverter.ConvertFromTariffConsCalcResult(cRes)), true, errorMsg);
      } else {
        res = new ResultConsCom(null, false, errorMsg);
      }
      return res;
    }

    public ResultRouteCom CalculateRoute(DateTime onDate, InputRouteHeaderCom routeHeader) {
      ConsLightVerifier verifier = new ConsLightVerifier();
      ResultRouteCom res = null;
      string errorMsg = "Unknown";
      RouteHeaderLight routeLight = null;
      LordaLia.Tariff.TariffProviderContracts.Route route;
      try {
        routeLight = TypesConverter.ConvertToRouteHeaderLight(routeHeader);
      } catch (Exception exc) {
        errorMsg = string.Format("Error converting to light obj:{0}", exc.Message);
        if (exc.InnerException != null) { errorMsg += "\t" + exc.InnerException.Message; }
        res = new ResultRouteCom(null, false, errorMsg);
        return res;
      }
      if (_calcImpl.CalculateRoute(onDate, routeLight, out route, out errorMsg)) {
        // Converting the provider route back needs onDate as well as the route itself.
        res = new ResultRouteCom(TypesConverter.ConvertToRouteCom(
          TypesConverter.ConvertFromTariffRoute(onDate, route)), true, errorMsg);
      } else {
        res = new ResultRouteCom(null, false, errorMsg);
      }
      return res;
    }
    //Common request/information
    public ResultCodeTariffCom GetTariffCodes() {
      ResultCodeTariffCom res;
      string errorMsg;
      LordaLia.Tariff.TariffProviderContracts.CodeTariff[] comCodeTariff;
      bool ok = _calcImpl.GetTariffCodes(out comCodeTariff, out errorMsg);
      if (ok) {
        res = new ResultCodeTariffCom(TypesConverter.ConvertToCodeTariffCom(comCodeTariff), true, errorMsg);
      } else {
        // ok is false here, so the result carries no codes, only the message from the impl.
        res = new ResultCodeTariffCom(null, ok, errorMsg);
      }
      return res;
    }

    public CalcCountInfoCom GetClientCalculationCount() {
      return TypesConverter.ConvertToCalcCountInfoCom(_calcImpl.GetClientCalculationCount());
    }

    public void SetTMCalcServiceAdress(string serviceAdress) {
      _calcImpl.SetTMCalcServiceAdress(serviceAdress);
    }


  }




}

/*
 * Validates requests, checks the tariff service state and calls ServiceTariffProvider for
 * consignment, route and tariff-code work. Each public calculation asks the provider for its
 * manager state, and a null or not-OK state stops the call with an error message. A consignment
 * may need a route: the provider computes it, the caller's segments are matched against it by
 * railway administration, and their tariff lengths replace the computed ones before the
 * consignment is calculated on that custom route. Results and errors come back through out
 * parameters beside a boolean success flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using LordaLia.Tariff.TariffProviderContracts;
using ServiceProxy = FenviTo.ServiceTariffProviderProxy;

namespace FenviTo {
  internal class VelraRenImpl  {

    private const string _CalcServiceName = "LordaLia.TMCalcService";


    private ServiceTariffProvider _tarifProvider;

    /// <summary>
    /// Identifies this client to the provider by the assembly version of VelraRenSharp, the current
    /// Windows user name and a fixed product key; the delegate passed along has an empty body.
    /// </summary>
    public VelraRenImpl() {

      var instanceInf = new ServiceProxy.InstanceInfo();
      instanceInf.InstanceVersion = Assembly.GetAssembly(typeof(VelraRenSharp)).GetName().Version;
      instanceInf.UserName = WindowsIdentity.GetCurrent().Name;
      instanceInf.ProductKey = "VELRAREN";

      _tarifProvider = new ServiceTariffProvider(delegate (string str) { }, instanceInf);

    }

    public bool CalculateCons(ConsLight cons, out ServiceProxy.ConsCalcResultExt consRes, out string errorMsg) {
      bool res = false;
      ConsLightVerifier verifier = new ConsLightVerifier();
      errorMsg = "";
      consRes = null;
      // A null consignment returns false with an empty error message.
      if (cons != null) {
        ServiceProxy.ProductManagerState productManagerState = _tarifProvider.GetManagerState(out errorMsg);
        // The state is fetched first, but a failed validation takes precedence and reports the
        // verifier's message instead.
        if (!verifier.ConsValidateAndFix(cons)) {
          res = false;
          errorMsg = verifier.ErrorMsg;
        } else if (productManagerState == null || !productManagerState.IsOk) {
          if (productManagerState == null) {
            // With no state object, the message from GetManagerState is kept behind a prefix;
            // otherwise the state's ErrorMessage replaces it.
            errorMsg = "Помилка отримання статусу сервіса: " + errorMsg;
          } else {
            errorMsg = productManagerState.ErrorMessage;
          }
          res = false;
        } else {
          res = CalcConsByDispatchImpl(cons.ModelDate, cons, out consRes, out errorMsg);
        }
      }
      return res;
    }

    public bool CalculateRoute(DateTime onDate, RouteHeaderLight routeHeader, out LordaLia.Tariff.TariffProviderContracts.Route resRoute, out string errorMsg) {
      ConsLightVerifier verifier = new ConsLightVerifier();
      bool res = false;
      resRoute = null;
      errorMsg = "";
      // Same order as CalculateCons: a null header gives false, and header validation is checked
      // before the service state.
      if (routeHeader != null) {
        var productManagerState = _tarifProvider.GetManagerState(out errorMsg);
        if (!verifier.RouteHeaderValidate(routeHeader)) {
          errorMsg = verifier.ErrorMsg;
        } else if (productManagerState == null || !productManagerState.IsOk) {
          if (productManagerState == null) {
            errorMsg = "Помилка отримання статусу сервіса: " + errorMsg;
          } else {
            errorMsg = productManagerState.ErrorMessage;
          }
          res = false;
        } else {
          res = _tarifProvider.CalcRoute(onDate, routeHeader, out resRoute, out errorMsg);

        }
      }
      return res;
    }

    public bool GetTariffCodes(out CodeTariff[] codeTariff, out string errorMsg) {
      bool res = false;
      errorMsg = "";
      codeTariff = null;

      // There is no input to validate, so only the service state gates this request.
      var productManagerState = _tarifProvider.GetManagerState(out errorMsg);
      if (productManagerState == null || !productManagerState.IsOk) {
        if (productManagerState == null) {
          errorMsg = "Помилка отримання статусу сервіса: " + errorMsg;
        } else {
          errorMsg = productManagerState.ErrorMessage;
        }
        res = false;
      } else {
        res = _tarifProvider.GetTariffCodes(out codeTariff, out errorMsg);
      }
      return res;
    }

    public FenviTo.ServiceTariffProviderProxy.CalcCountInfo GetClientCalculationCount() {
      return _tarifProvider.GetClientCalculationCount();
    }


    public void SetTMCalcServiceAdress(string adress) {
      AppConfig.TmCalcServiceAdress = "http://" + adress + "/TMCalcService";
    }




    #region Импл

    /// <summary>
    /// Picks between a plain CalcCons and CalcConsWithRoute on a provider-computed route marked
    /// custom. A route is computed when the dispatch needs it for validation or when the caller
    /// supplied segment lengths, and in the validation case it must pass TryValidateRoute. Custom
    /// segments are used only after CheckSegments and ReplaceTariffLenght both succeed; errorMsg
    /// holds the first failing step's message.
    /// </summary>
    private bool CalcConsByDispatchImpl(DateTime onDate, ConsLight lightCons, out ServiceProxy.ConsCalcResultExt consRes, out string errorMsg) {

      RouteConsLight resRoute = null;

      consRes = null;
      bool calcRes = false;
      if (lightCons.Dispatch.RouteCalculationRequiredForValidation) {
        if (_tarifProvider.CalcRouteCons(onDate, lightCons.RouteHeader, out resRoute, out errorMsg)) {
          if (lightCons.Dispatch.TryValidateRoute(resRoute, out errorMsg)) {
            // Here the route served only for validation; with no caller segments the provider
            // calculates the consignment itself.
            if (lightCons.RouteHeader.SegmentsTariffLenght.Count == 0) {
              calcRes = _tarifProvider.CalcCons(onDate, lightCons, out consRes, out errorMsg);
            } else {
              resRoute.IsCustomRoute = true;
              // && stops ReplaceTariffLenght from running unless CheckSegments confirmed matching
              // counts, which its indexing of the settings relies on.
              if (CheckSegments(resRoute, lightCons.RouteHeader.SegmentsTariffLenght, out errorMsg) &&
                  ReplaceTariffLenght(resRoute, lightCons.RouteHeader.SegmentsTariffLenght, out errorMsg)) {
                calcRes = _tarifProvider.CalcConsWithRoute(onDate, lightCons, resRoute, out consRes, out errorMsg);
              }
            }
          }
        } else {
          errorMsg = "Помилка розрахунку перевірочного маршруту перевезення: " + errorMsg;
        }
      } else {
        // Without validation, a route is computed only to carry the caller's segment lengths.
        if (lightCons.RouteHeader.SegmentsTariffLenght.Count != 0) {
          if (_tarifProvider.CalcRouteCons(onDate, lightCons.RouteHeader, out resRoute, out errorMsg)) {
            resRoute.IsCustomRoute = true;
            if (CheckSegments(resRoute, lightCons.RouteHeader.SegmentsTariffLenght, out errorMsg) &&
                ReplaceTariffLenght(resRoute, lightCons.RouteHeader.SegmentsTariffLenght, out errorMsg)) {
              calcRes = _tarifProvider.CalcConsWithRoute(onDate, lightCons, resRoute, out consRes, out errorMsg);
            }
          } else {
            errorMsg = "Помилка розрахунку користувацького маршруту: " + errorMsg;
          }
        } else {
          calcRes = _tarifProvider.CalcCons(onDate, lightCons, out consRes, out errorMsg);
        }
      }
      return calcRes;
    }
    /// <summary>
    /// Flattens the route's segments in the order supply, to, back and requires one setting per
    /// segment in that order, each with the RwAdminId of the segment's first station. For example,
    /// 2 supply and 3 outbound segments need exactly 5 settings; a count mismatch or the first
    /// differing id returns false with a message.
    /// </summary>
    private bool CheckSegments(RouteConsLight routeCons, List<TariffSegmentSettingsLight> tariffSett, out string errorMsg)
    {
      bool result = true;
      errorMsg = "";

      List<RouteSegmentLight> list = new List<RouteSegmentLight>();

      if (routeCons.RouteSupply != null)
      {
        foreach (var item in routeCons.RouteSupply.RwAdminsSegments)
        {
          list.Add(item);
        }
      }

      if (routeCons.RouteTo != null)
      {
        foreach (var item in routeCons.RouteTo.RwAdminsSegments)
        {
          list.Add(item);
        }
      }

      if (routeCons.RouteBack != null)
      {
        foreach (var item in routeCons.RouteBack.RwAdminsSegments)
        {
          list.Add(item);
        }
      }

      if (list.Count == tariffSett.Count)
      {
        for (int i = 0; i < list.Count; i++)
        {
          if (list[i].FirstStation.RwAdminId != tariffSett[i].RwAdminId)
          {
            errorMsg = $"Помилковий код залізної дороги (RwAdminId) для сегменту з індексом {i}, очікувався {list[i].FirstStation.RwAdminId}, маємо {tariffSett[i].RwAdminId}.";
            result = false;
            break;
          }
        }
      }
      else
      {
        errorMsg = "Кількість сегментів відрізняється від кількості сегментів в маршруті.";
        result = false;
      }

      return result;
    }

    /// <summary>
    /// Copies each setting's tariff length, post type and transportation kind onto the matching
    /// flattened segment, as integer pairs with empty keys, then sets each leg's total. It indexes
    /// the settings by segment position, so the count check in CheckSegments must pass first.
    /// </summary>
    private bool ReplaceTariffLenght(RouteConsLight routeCons, List<TariffSegmentSettingsLight> segmentsTariffLenght, out string errorMsg)
    {
      bool result = true;
      errorMsg = "";

      List<RouteSegmentLight> list = new List<RouteSegmentLight>();

      if (routeCons.RouteSupply != null)
      {
        foreach (var item in routeCons.RouteSupply.RwAdminsSegments)
        {
          list.Add(item);
        }
      }

      if (routeCons.RouteTo != null)
      {
        foreach (var item in routeCons.RouteTo.RwAdminsSegments)
        {
          list.Add(item);
        }
      }

      if (routeCons.RouteBack != null)
      {
        foreach (var item in routeCons.RouteBack.RwAdminsSegments)
        {
          list.Add(item);
        }
      }

      for (int i = 0; i < list.Count; i++)
      {
        if (list[i].FirstStation.RwAdminId == segmentsTariffLenght[i].RwAdminId)
        {
          list[i].TariffLength = segmentsTariffLenght[i].TariffLenght;
          list[i].PostsType = new KeyValuePair<string, int>("", (int)segmentsTariffLenght[i].PostType);
          list[i].TransportationKind = new KeyValuePair<string, int>("", (int)segmentsTariffLenght[i].TransportationKind);
        }
        else
        {
          errorMsg = $"Помилковий код залізної дороги (RwAdminId) для сегменту з індексом {i}, очікувався {list[i].FirstStation.RwAdminId}, маємо {segmentsTariffLenght[i].RwAdminId}.";
          result = false;
          break;
        }
      }

      // Leg totals slice the settings in flattened order: with 2 supply, 3 outbound and 1 return
      // segment and lengths 10,20,30,40,50,60, supply gets 30, GetRange(2,3) gives outbound 120,
      // and Skip(5) gives return 60. A missing leg leaves iterator unchanged.
      int iterator = 0;

      if (routeCons.RouteSupply != null)
      {
        routeCons.RouteSupply.RouteTariffLength = segmentsTariffLenght
          .Take(routeCons.RouteSupply.RwAdminsSegments.Count)
          .Sum(x => x.TariffLenght);
        iterator += routeCons.RouteSupply.RwAdminsSegments.Count;
      }

      if (routeCons.RouteTo != null)
      {
        routeCons.RouteTo.RouteTariffLength = segmentsTariffLenght
          .GetRange(iterator, routeCons.RouteTo.RwAdminsSegments.Count)
          .Sum(x => x.TariffLenght);
        iterator += routeCons.RouteTo.RwAdminsSegments.Count;
      }

      if (routeCons.RouteBack != null)
      {
        routeCons.RouteBack.RouteTariffLength = segmentsTariffLenght
          .Skip(iterator)
          .Sum(x => x.TariffLenght);
      }

      return result;
    }

    #endregion Импл

  }
}

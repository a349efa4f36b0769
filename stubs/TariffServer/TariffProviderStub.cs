// Stand-in for the vendor's tariff engine (the tariff server behind ITariffProvider), which would outgrow all its callers.
// It answers from its input alone by this rule:
// - a route runs through the header's stations in order (from, via..., to), one segment per neighbouring pair;
//   a segment's length in km is 100 + |code1 - code2| mod 900 (real and tariff length alike);
//   the route's segments group by railway administration (RwAdminId of the segment's first station),
//   and its trace lists every station with its distance from the start;
// - a consignment is charged per railway administration on its route:
//   cost = length x (10 x units + 0.5 x cargo weight in t), units = wagons, or containers for a container dispatch,
//   currency 1, no VAT; travel time per administration is 1 + length / 300 days;
//   CalculateConsWithRoute takes the lengths of the route it is given (RouteTo's segments);
// - GetCodeTariff serves TariffCodes.txt beside this program (code;parent;mode;name);
// - GetClientCalculationCount answers how many calculations were made since the start;
// - no stations, or no wagons and cargo, get the ArgumentException fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using LordaLia.Tariff.TariffProviderContracts;

namespace TariffServerStub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class TariffProviderStub : ITariffProvider
    {
        private static int _calcCount;

        public static int SegmentLength(Station a, Station b)
        {
            return 100 + Math.Abs(a.Id - b.Id) % 900;
        }

        public ConsCalcResult CalculateCons(DateTime onDate, Consignment cons, CurrencyRate[] userRates, string cultureName = "")
        {
            if (cons == null || cons.RouteHeader == null)
                throw Fault("No route header");
            Route route = BuildRoute(cons.RouteHeader.GetRouteHeader(ReasonCalculationEnum.DirectRoute) ?? cons.RouteHeader);
            return Charge(onDate, cons, new RouteCons(cons.RouteHeader) { RouteTo = route }, cultureName);
        }

        public ConsCalcResult CalculateConsWithRoute(DateTime onDate, Consignment cons, RouteCons route, CurrencyRate[] userRates, string cultureName = "")
        {
            if (cons == null || route == null || route.RouteTo == null || route.RouteTo.RwAdminsSegments == null || route.RouteTo.RwAdminsSegments.Count == 0)
                throw Fault("No route segments");
            return Charge(onDate, cons, route, cultureName);
        }

        public RouteCalcResult CalculateRoute(DateTime onDate, RouteHeader routeHeader, string cultureName = "")
        {
            Route route = BuildRoute(routeHeader);
            Interlocked.Increment(ref _calcCount);
            return new RouteCalcResult { IsResaltOk = true, CalculationOnDate = onDate, ProviderInfo = "Tariff stand-in", Route = route };
        }

        public RouteConsCalcResult CalculateRouteCons(DateTime onDate, RouteHeaderCons routeHeader, string cultureName = "")
        {
            if (routeHeader == null)
                throw Fault("No route header");
            var routeCons = new RouteCons(routeHeader) { RouteTo = BuildRoute(routeHeader.GetRouteHeader(ReasonCalculationEnum.DirectRoute) ?? routeHeader) };
            RouteHeader supply = routeHeader.GetRouteHeader(ReasonCalculationEnum.WagonsSupply);
            if (supply != null)
                routeCons.RouteSupply = BuildRoute(supply);
            RouteHeader back = routeHeader.GetRouteHeader(ReasonCalculationEnum.BackRoute);
            if (back != null)
                routeCons.RouteBack = BuildRoute(back);
            Interlocked.Increment(ref _calcCount);
            return new RouteConsCalcResult { IsResaltOk = true, CalculationOnDate = onDate, ProviderInfo = "Tariff stand-in", Route = routeCons };
        }

        public RouteConsListCalcResult CalculateRouteConsList(DateTime onDate, List<RouteHeaderCons> routeHeaders, string cultureName = "")
        {
            throw new FaultException<NotImplementedException>(new NotImplementedException(), "Not implemented by the stand-in");
        }

        public List<CodeTariff> GetCodeTariff(string cultureName = "")
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TariffCodes.txt");
            return File.ReadAllLines(file).Where(l => l.Trim().Length > 0).Select(l => l.Split(new[] { ';' }, 4))
                .Select(f => new CodeTariff { Code = uint.Parse(f[0]), ParentCode = uint.Parse(f[1]), Mode = uint.Parse(f[2]), Name = f[3], IsShowInDoc = true })
                .ToList();
        }

        public int GetClientCalculationCount(string clientID)
        {
            return _calcCount;
        }

        private static FaultException<ArgumentException> Fault(string message)
        {
            return new FaultException<ArgumentException>(new ArgumentException(message), message);
        }

        private static Route BuildRoute(RouteHeader header)
        {
            if (header == null || header.StationFrom == null || header.StationTo == null)
                throw Fault("No stations");

            var stations = new List<Station> { header.StationFrom };
            stations.AddRange(header.ViaStations ?? new List<Station>());
            stations.Add(header.StationTo);

            var route = new Route(header) { RouteTrace = new List<RouteTrace>(), RwAdminsSegments = new List<RouteSegment>() };
            route.RouteTrace.Add(new RouteTrace { Station = stations[0], Distance = 0 });
            for (int i = 1; i < stations.Count; i++)
            {
                int length = SegmentLength(stations[i - 1], stations[i]);
                route.RouteLength += length;
                route.RouteTrace.Add(new RouteTrace { Station = stations[i], Distance = route.RouteLength });

                RouteSegment last = route.RwAdminsSegments.LastOrDefault();
                if (last == null || last.FirstStation.RwAdminId != stations[i - 1].RwAdminId)
                {
                    last = new RouteSegment { FirstStation = stations[i - 1] };
                    route.RwAdminsSegments.Add(last);
                }
                last.LastStation = stations[i];
                last.RealLength += length;
                last.TariffLength += length;
            }
            route.RouteTariffLength = route.RouteLength;
            return route;
        }

        private static ConsCalcResult Charge(DateTime onDate, Consignment cons, RouteCons route, string cultureName)
        {
            bool isContainers = cons.Dispatch != null && cons.Dispatch.DispatchBaseType == DispatchTypeEnum.Containerload;
            List<Wagon> wagons = cons.WagonsSet == null ? new List<Wagon>() : cons.WagonsSet.SelectMany(x => x).ToList();
            int units = isContainers ? wagons.Sum(w => w.Containers == null ? 0 : w.Containers.Count) : wagons.Count;
            float weight = cons.GetCargoTotalWeight();
            if (units == 0 || weight <= 0f)
                throw Fault("No wagons or no cargo");

            var result = new ConsCalcResult
            {
                IsResaltOk = true,
                ProviderInfo = "Tariff stand-in",
                CalculationOnDate = onDate,
                SourceConsId = cons.ConsId,
                CultureName = cultureName,
                Route = route,
                CargoWeight = weight,
                Tariff = new CostValue(1, 2, 0m, 0m, 0m),
            };

            decimal rate = 10m * units + 0.5m * (decimal)weight;
            foreach (RouteSegment segment in route.RouteTo.RwAdminsSegments)
            {
                int length = segment.TariffLength;
                decimal cost = length * rate;
                var costValue = new CostValue(1, 2, cost, 0m, cost);
                var basic = new TariffUnitBasic { Name = "Base rate per km", TariffBasic = Tuple.Create(1, rate), Formula = "10 x " + units + " + 0.5 x " + weight };
                var coeffUnit = new CoeffUnit { Name = "Length, km", Formula = length.ToString(), CodeTariff = 11, Value = new CostValue(1, 0, length, 0m, length), OriginalValue = new CostValue(1, 0, length, 0m, length) };
                var coeffValue = new CoeffValueUnit { Name = "Length coefficient", CodeTariff = 12, CoeffValue = length, SumBefore = Tuple.Create(1, rate), SumAfter = Tuple.Create(1, cost), Round = 2 };
                var unitResult = new TariffUnitResult
                {
                    Tariff = costValue,
                    WagonCount = isContainers ? wagons.Count : units,
                    ContainerCount = isContainers ? units : 0,
                    WagonCargoWeight = weight,
                    WagonWeightCalc = weight,
                    TariffUnit = new CostValue(1, 2, rate, 0m, rate),
                    BasicTariff = Tuple.Create(1, rate),
                    Childs = new List<LogUnitResult> { basic, coeffUnit, coeffValue },
                };
                var tariffResult = new TariffResult { Tariff = costValue, TariffUnit = new CostValue(1, 2, rate, 0m, rate), Childs = new List<LogUnitResult> { unitResult } };
                var countryUnit = new CountryUnit
                {
                    CountryId = segment.FirstStation.RwAdminId,
                    CountryName = "Railway administration " + segment.FirstStation.RwAdminId,
                    RouteLength = length,
                    TravelTime = 1 + length / 300,
                    StationFromId = segment.FirstStation.Id,
                    StationToId = segment.LastStation.Id,
                    Tariff = costValue,
                    Childs = new List<LogUnitResult> { tariffResult },
                };
                result.CountryResults.Add(new CountryResult
                {
                    CountryId = countryUnit.CountryId,
                    CountryName = countryUnit.CountryName,
                    Tariff = costValue,
                    CountryUnits = new List<CountryUnit> { countryUnit },
                });
                result.Tariff.Cost += cost;
                result.Tariff.CostVat += cost;
                result.TravelTime += countryUnit.TravelTime;
            }
            result.CalcCount = Interlocked.Increment(ref _calcCount);
            return result;
        }
    }
}

/*
 * Calls the host's tariff provider service in process and checks routes, consignment charges, the
 * code list, calculation counts and faults. Header and Cons build the requests, and the converter
 * tests in the other classes use them too. Log collects every message that services created
 * through Service report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using LordaLia.Tariff.TariffProviderContracts;
using PrivaFen;
using Xunit;

namespace RailwayTariff.Tests
{
    /// <summary>Behind the licence: the host's TariffProviderService against the tariff server stand-in.</summary>
    public class TariffProviderServiceTests
    {
        /// <summary>
        /// Static and shared by every service Service creates, including those made in other test
        /// classes, which xUnit may run in parallel; every add and every read locks the list.
        /// </summary>
        internal static readonly List<string> Log = new List<string>();

        internal static TariffProviderService Service()
        {
            Hosts.Start();
            // The first argument receives log messages; the second returns null for every key.
            return new TariffProviderService(m => { lock (Log) Log.Add(m); }, key => null);
        }

        /// <summary>
        /// The first code is the origin, the last is the destination, and the ones between are via
        /// stations in order. A station's railway id is its code divided by 1000 with integer
        /// division, so 2050 lies on railway 2. One code gives the same station at both ends, and
        /// an empty array fails on stations[0].
        /// </summary>
        internal static RouteHeaderCons Header(params int[] stations)
        {
            var header = new RouteHeaderCons
            {
                StationFrom = new Station(stations[0], stations[0] / 1000),
                StationTo = new Station(stations[stations.Length - 1], stations[stations.Length - 1] / 1000),
                CountrySource = new Country { Code = 643 },
                CountryTarget = new Country { Code = 643 },
            };
            for (int i = 1; i < stations.Length - 1; i++)
                header.ViaStations.Add(new Station(stations[i], stations[i] / 1000));
            return header;
        }

        internal static Consignment Cons(RouteHeaderCons header, int wagons, float weightPerWagon)
        {
            // Each wagon carries one cargo with the given real weight, and all wagons form a
            // single group.
            var wagonList = Enumerable.Range(0, wagons).Select(i => new Wagon { Cargoes = new List<Cargo> { new Cargo { EtsngCode = 161005, RealWeight = weightPerWagon } } }).ToList();
            return new Consignment
            {
                ConsId = "C1",
                RouteHeader = header,
                Dispatch = new Dispatch { DispatchBaseType = DispatchTypeEnum.Wagonload },
                WagonsSet = new List<List<Wagon>> { wagonList },
            };
        }

        [Fact]
        public void CalcRouteGivesComputedRoute()
        {
            var service = Service();
            // 1100 -> 2050 -> 2300: lengths 100+950 mod 900, 100+250; administrations 1 and 2
            RouteCalcResult r = service.CalcRoute(new DateTime(2026, 1, 5), Header(1100, 2050, 2300), "VELRAREN", "ru-RU");
            Assert.Equal(new DateTime(2026, 1, 5), r.CalculationOnDate);
            Assert.Equal(500, r.Route.RouteLength);
            Assert.Equal(new[] { 0, 150, 500 }, r.Route.RouteTrace.Select(t => t.Distance));
            Assert.Equal(new[] { 150, 350 }, r.Route.RwAdminsSegments.Select(s => s.TariffLength));
            Assert.Equal(new[] { 1, 2 }, r.Route.RwAdminsSegments.Select(s => s.FirstStation.RwAdminId));

            // 5000 and 5010 both fall on railway 5, so the whole route is one segment.
            RouteCalcResult other = service.CalcRoute(DateTime.Today, Header(5000, 5010), "VELRAREN", "ru-RU");
            Assert.Equal(110, other.Route.RouteLength);
            Assert.Single(other.Route.RwAdminsSegments);
        }

        [Fact]
        public void CalcConsChargesByFormula()
        {
            // 2 wagons of 60 t over 1100 -> 1400 (400 km): 400 x (10 x 2 + 0.5 x 120) = 32000
            ConsCalcResult r = Service().CalcCons(DateTime.Today, Cons(Header(1100, 1400), 2, 60f), "VELRAREN", "ru-RU");
            Assert.True(r.IsResaltOk);
            Assert.Equal(32000m, r.Tariff.Cost);
            CountryUnit unit = r.CountryResults.Single().CountryUnits.Single();
            Assert.Equal(400, unit.RouteLength);
            var tariffUnit = (TariffUnitResult)((TariffResult)unit.Childs.Single()).Childs.Single();
            Assert.Equal(2, tariffUnit.WagonCount);
            Assert.Contains(tariffUnit.Childs, c => c is CoeffValueUnit);

            // a header sent without its via-stations list takes the direct route all the same
            RouteHeaderCons noVia = Header(1100, 1400);
            noVia.ViaStations = null;
            Assert.Equal(32000m, Service().CalcCons(DateTime.Today, Cons(noVia, 2, 60f), "VELRAREN", "ru-RU").Tariff.Cost);
        }

        [Fact]
        public void CalcConsWithRouteFollowsGivenLengths()
        {
            var header = Header(1100, 2400);
            // These segments give tariff lengths of 10 and 20, and the charge follows them.
            var route = new RouteCons(header)
            {
                RouteTo = new Route(header)
                {
                    RwAdminsSegments = new List<RouteSegment>
                    {
                        new RouteSegment { FirstStation = new Station(1100, 1), LastStation = new Station(1900, 1), TariffLength = 10 },
                        new RouteSegment { FirstStation = new Station(1900, 2), LastStation = new Station(2400, 2), TariffLength = 20 },
                    }
                }
            };
            // 1 wagon of 20 t: rate 10 + 10 = 20 per km
            ConsCalcResult r = Service().CalcConsWithRoute(DateTime.Today, Cons(header, 1, 20f), route, "VELRAREN", "ru-RU");
            // Each country result is charged over its own segment: 10 x 20 = 200 and 20 x 20 =
            // 400, which sum to 600.
            Assert.Equal(new[] { 200m, 400m }, r.CountryResults.Select(c => c.Tariff.Cost));
            Assert.Equal(600m, r.Tariff.Cost);
        }

        [Fact]
        public void GetTariffCodesServesTheList()
        {
            CodeTariff[] codes = Service().GetTariffCodes("VELRAREN", "ru-RU");
            Assert.Contains(codes, c => c.Code == 11 && c.ParentCode == 1 && c.Name == "Carriage in own wagons");
        }

        [Fact]
        public void ClientCalculationCountRisesAfterCalculation()
        {
            var service = Service();
            // Read before and after one route-and-consignment calculation with the same key and
            // subject.
            int before = service.GetClientCalculationCount("VELRAREN", "subject");
            service.CalcRouteCons(DateTime.Today, Header(1100, 1200), "VELRAREN", "ru-RU");
            Assert.True(service.GetClientCalculationCount("VELRAREN", "subject") > before);
        }

        [Fact]
        public void BadInputEndsInLoggedFault()
        {
            var service = Service();
            // A header with no stations at all.
            var noStations = new RouteHeaderCons();
            var ex = Assert.Throws<FaultException<string>>(() => service.CalcRouteCons(DateTime.Today, noStations, "VELRAREN", "ru-RU"));
            Assert.Contains("No stations", ex.Message);
            // Zero wagons of zero weight are also refused with a string fault.
            Assert.Throws<FaultException<string>>(() => service.CalcCons(DateTime.Today, Cons(Header(1100, 1200), 0, 0f), "VELRAREN", "ru-RU"));
            // The failure was reported through the log callback as well as returned as a fault.
            lock (Log) Assert.Contains(Log, m => m.StartsWith("CalcCons error"));
        }
    }
}

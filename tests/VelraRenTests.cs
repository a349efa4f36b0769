/*
 * Exercises the client libraries VelraRenCom and VelraRenSharp against the running host, against a
 * port with no host, and through their type converters and log builder. With the host up, each job
 * returns the licence error in its result instead of throwing. With no host, checks in the client
 * refuse bad input before any call, and a call that is attempted ends in the client's status
 * message. AsProxy turns host objects into client proxy types, so the converters can be fed
 * results the provider service actually computed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using FenviTo;
using Xunit;
using Tariff = LordaLia.Tariff.TariffProviderContracts;

namespace RailwayTariff.Tests
{
    public class VelraRenTests
    {
        /// <summary>
        /// The port of the calculation host opened by Hosts.
        /// </summary>
        const string HostAddress = "localhost:18080";
        /// <summary>
        /// Hosts opens nothing on this port, so calls to it fail to connect.
        /// </summary>
        const string NoHostAddress = "localhost:18099";

        static VelraRenCom Com(string address)
        {
            Hosts.Start();
            var com = new VelraRenCom();
            com.SetTMCalcServiceAdress(address);
            return com;
        }

        /// <summary>
        /// One four-axle wagon with a single cargo of the given weight, going from the given
        /// station to 200109 today, with no coefficient codes. Tests change single fields of it to
        /// reach single checks.
        /// </summary>
        internal static ConsCom ComCons(int from, float weight)
        {
            var cargo = new CargoCom { EtsngCode = 161005, GngCode = 10019000, Weight = weight };
            var wagon = new WagonCom { Axis = 4, RsType = new RsTypeCom { RollingStockId = 9 }, Cargoes = new[] { cargo } };
            return new ConsCom
            {
                OnDate = DateTime.Today,
                RouteHeader = new RouteHeaderCom { StationFrom = new StationCom { ESR = from }, StationTo = new StationCom { ESR = 200109 } },
                Dispatch = new DispatchCom { DispatchType = (int)DispatchTypeIdEnum.WagonLoad, Speed = 1 },
                Wagons = new[] { wagon },
                CoeffCodes = new uint[0],
            };
        }

        [Fact]
        public void EachComJobCarriesTheLicenceError()
        {
            var com = Com(HostAddress);
            ResultConsCom cons = com.CalculateCons(ComCons(200006, 60f));
            Assert.False(cons.IsOk);
            Assert.Contains("License missing or corrupted", cons.ErrorMessage);

            var header = new InputRouteHeaderCom { StationFrom = new StationCom { ESR = 200006 }, StationTo = new StationCom { ESR = 200109 } };
            ResultRouteCom route = com.CalculateRoute(DateTime.Today, header);
            Assert.Contains("License missing or corrupted", route.ErrorMessage);

            ResultCodeTariffCom codes = com.GetTariffCodes();
            Assert.False(codes.IsOk);
            Assert.Contains("License missing or corrupted", codes.ErrorMessage);

            // The count query also reports failure instead of throwing.
            CalcCountInfoCom count = com.GetClientCalculationCount();
            Assert.False(count.IsOk);
        }

        [Fact]
        public void SharpCalculateConsCarriesTheLicenceError()
        {
            Hosts.Start();
            var sharp = new VelraRenSharp();
            sharp.SetTMCalcServiceAdress(HostAddress);
            var wagon = new WagonSharp { Axis = 4, RwAdminId = 22, RsType = new RsTypeSharp { RollingStockId = 9 } };
            wagon.Cargoes.Add(new CargoSharp { EtsngCode = 161005, GngCode = 10019000, RealWeight = 60f });
            var cons = new ConsSharp
            {
                OnDate = DateTime.Today,
                RouteHeader = new RouteHeaderConsSharp { StationFrom = new StationSharp(200006, 22), StationTo = new StationSharp(200109, 22) },
                Dispatch = new DispatchWagonLoadSharp(),
                Wagons = new List<WagonSharp> { wagon },
                Locomotive = new ConsLocomotiveSharp(),
                SpecialRate = new ConsSpecialRateSharp(),
            };
            ResultConsSharp res = sharp.CalculateCons(cons);
            Assert.False(res.IsOk);
            Assert.Contains("License missing or corrupted", res.ErrorMessage);

            // no return station, and the locomotive type carried as a data member
            cons.RouteHeader.StationToBack = null;
            Assert.Contains("License missing or corrupted", sharp.CalculateCons(cons).ErrorMessage);
            var locomotive = new ConsLocomotiveSharp { DeclaredType = DispatchLocomotiveEnum.OwnDiesel };
            // A data-contract round trip keeps the declared locomotive type.
            Assert.Equal(DispatchLocomotiveEnum.OwnDiesel, AsProxy<ConsLocomotiveSharp>(locomotive).DeclaredType);
        }

        [Fact]
        public void VerifierRefusesBeforeAnyCall()
        {
            // The no-host address shows that these refusals come from checks in the client, since
            // an attempted call would end in the status message.
            var com = Com(NoHostAddress);
            // Station 0 does not meet the station format.
            ResultConsCom noStation = com.CalculateCons(ComCons(0, 60f));
            Assert.Contains("Станція відправки повинна бути в форматі", noStation.ErrorMessage);
            ResultConsCom badWeight = com.CalculateCons(ComCons(200006, 0f));
            Assert.False(badWeight.IsOk);
            // A zero weight is refused, and the absence of the status message shows no call was
            // tried.
            Assert.DoesNotContain("Помилка отримання статусу сервіса", badWeight.ErrorMessage);

            // an extra oversize past 8, and a wagon purpose of 0, are refused with their messages
            ConsCom oversize = ComCons(200006, 60f);
            oversize.Wagons[0].WagonOversize = new[] { 0, 0, 0, 9 };
            Assert.Contains("Помилкове значення негаритності", com.CalculateCons(oversize).ErrorMessage);
            ConsCom purpose = ComCons(200006, 60f);
            purpose.Wagons[0].PurposeWagonUsing = 0;
            Assert.Contains("PurposeWagonUsing містить неприпустимі флаги", com.CalculateCons(purpose).ErrorMessage);
        }

        [Fact]
        public void ClonedDispatchTypeKeepsItsOwnParameters()
        {
            // _DispatchTypes is a static list of prototypes, so a clone that shared its parameters
            // would change them for every later user.
            DispatchLight prototype = DispatchLight._DispatchTypes[0];
            DispatchLight clone = prototype.Clone();
            clone.DispatchParameters.IsConsignorsRoute = !prototype.DispatchParameters.IsConsignorsRoute;
            Assert.NotEqual(clone.DispatchParameters.IsConsignorsRoute, prototype.DispatchParameters.IsConsignorsRoute);
        }

        [Fact]
        public void NoHostEndsInTheBuiltMessage()
        {
            ResultCodeTariffCom codes = Com(NoHostAddress).GetTariffCodes();
            Assert.False(codes.IsOk);
            // With nothing listening, the failure comes back as this message inside the result,
            // not as an exception.
            Assert.StartsWith("Помилка отримання статусу сервіса", codes.ErrorMessage);
        }

        // what the host returns, read as the client's proxy type, as WCF does
        internal static T AsProxy<T>(object hostObject)
        {
            using (var ms = new MemoryStream())
            {
                // The serializer is built for the runtime type, so a derived host object writes
                // its own members.
                new DataContractSerializer(hostObject.GetType()).WriteObject(ms, hostObject);
                // The stream is rewound so that reading starts at the first byte written; the read
                // works only where both types share data contract names and namespaces.
                ms.Position = 0;
                return (T)new DataContractSerializer(typeof(T)).ReadObject(ms);
            }
        }

        [Fact]
        public void CalculatedResultConvertsToComAndSharpAndLogs()
        {
            var service = TariffProviderServiceTests.Service();
            Tariff.ConsCalcResult calc = service.CalcCons(DateTime.Today,
                TariffProviderServiceTests.Cons(TariffProviderServiceTests.Header(1100, 2050, 2300), 2, 30f), "VELRAREN", "uk-UA");
            // Wraps the computed result with a maximum count of 500 and reads it as the client's
            // proxy type.
            var ext = AsProxy<FenviTo.ServiceTariffProviderProxy.ConsCalcResultExt>(new PrivaFen.ConsCalcResultExt(calc, 500));

            ConsCalcResultInner inner = TypesConverter.ConvertFromTariffConsCalcResult(ext);
            ConsCalcResultCom com = TypesConverter.ConvertToConsCalcResultCom(inner);
            // The Com result holds the cost as double, while the Sharp result keeps the same
            // decimal.
            Assert.Equal((double)calc.Tariff.Cost, com.Tariff.Cost);
            Assert.Equal(500, com.MaximumCalcCount);
            // Country codes 1 and 2 are the railway ids of the route's stations under Header's
            // code/1000 rule.
            Assert.Equal(new[] { 1, 2 }, com.CountryResults.Select(c => c.CountryCode));
            Assert.Equal(calc.TravelTime, com.TravelTime);

            ConsCalcResultSharp sharp = TypesConverter.ConvertToConsCalcResult(inner);
            Assert.Equal(calc.Tariff.Cost, sharp.Tariff.Cost);
            Assert.Equal(calc.CargoWeight, sharp.CargoWeight);

            var builder = new LogBuilder();
            string log = builder.BuildLog(com);
            // The 500 km total is the route length the provider computes for 1100 -> 2050 -> 2300.
            Assert.Contains("Загальна відстань: 500км", log);
            Assert.Contains("Base rate per km", log);

            // a unit with no children of some kind, and a country with no units
            Assert.Empty(new LogUnitChildsCom().GetAllItems());
            var noUnits = new CountryResultCom { CountryUnits = new CountryUnitCom[0] };
            // With no units there is no travel time to take, so it is 0; a result with its units
            // left unset gives a route length of 0 as well.
            Assert.Equal(0, noUnits.GetTravelTime());
            Assert.Equal(0, new CountryResultCom().GetRouteLength());
        }

        [Fact]
        public void CalculatedRouteConvertsToRouteCom()
        {
            var service = TariffProviderServiceTests.Service();
            Tariff.RouteCalcResult r = service.CalcRoute(DateTime.Today, TariffProviderServiceTests.Header(1100, 2050, 2300), "VELRAREN", "uk-UA");
            // The route is converted to the inner route type first and only then to the Com route.
            RouteCom route = TypesConverter.ConvertToRouteCom(TypesConverter.ConvertFromTariffRoute(DateTime.Today, r.Route));
            Assert.Equal(500, route.RouteLength);
            Assert.Equal(new[] { 0, 150, 500 }, route.RouteTrace.Select(t => t.Distance));
            // The two segments are railway 1 and railway 2.
            Assert.Equal(2, route.GetRwAdminsSegmentCount());
        }
    }
}

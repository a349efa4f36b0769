// Example: calls each VelraRen operation through VelraRenCom and VelraRenSharp against the host at the address given
// on the command line (host[:port], default localhost), as a COM or C# client of the library does.
using System;
using System.Collections.Generic;
using FenviTo;

namespace VelraRenExample
{
    internal static class Program
    {
        static void Main(string[] args)
        {
            // The address is given as host or host:port, without scheme or path.
            string address = args.Length > 0 ? args[0] : "localhost";

            // The COM and C# facades are separate objects, and each is given the address before
            // its first call.
            var com = new VelraRenCom();
            com.SetTMCalcServiceAdress(address);

            ResultConsCom cons = com.CalculateCons(ComCons(200006, 9));
            Console.WriteLine("COM CalculateCons: " + cons.IsOk + " " + cons.ErrorMessage);
            // ESR 0 is the case without a station, so this call shows how a failed request is
            // reported through ErrorMessage.
            ResultConsCom bad = com.CalculateCons(ComCons(0, 9));
            Console.WriteLine("COM CalculateCons without a station: " + bad.IsOk + " " + bad.ErrorMessage);

            var header = new InputRouteHeaderCom { StationFrom = new StationCom { ESR = 200006 }, StationTo = new StationCom { ESR = 200109 } };
            ResultRouteCom route = com.CalculateRoute(DateTime.Today, header);
            Console.WriteLine("COM CalculateRoute: " + route.IsOk + " " + route.ErrorMessage);

            ResultCodeTariffCom codes = com.GetTariffCodes();
            Console.WriteLine("COM GetTariffCodes: " + codes.IsOk + " " + codes.ErrorMessage);

            CalcCountInfoCom count = com.GetClientCalculationCount();
            // Reports the calculations used so far against the allowed maximum.
            Console.WriteLine("COM GetClientCalculationCount: IsOk " + count.IsOk + ", " + count.CurrentCalcCount + " of " + count.MaximumCalcCount);

            var sharp = new VelraRenSharp();
            sharp.SetTMCalcServiceAdress(address);
            ResultConsSharp sharpCons = sharp.CalculateCons(SharpCons());
            Console.WriteLine("C# CalculateCons: " + sharpCons.IsOk + " " + sharpCons.ErrorMessage);
            // The second StationSharp argument matches the wagon's RwAdminId of 22.
            var sharpHeader = new RouteHeaderSharp { StationFrom = new StationSharp(200006, 22), StationTo = new StationSharp(200109, 22) };
            ResultRouteSharp sharpRoute = sharp.CalculateRoute(DateTime.Today, sharpHeader);
            Console.WriteLine("C# CalculateRoute: " + sharpRoute.IsOk + " " + sharpRoute.ErrorMessage);
            ResultCodeTariffSharp sharpCodes = sharp.GetTariffCodes();
            Console.WriteLine("C# GetTariffCodes: " + sharpCodes.IsOk + " " + sharpCodes.ErrorMessage);
            CalcCountInfoSharp sharpCount = sharp.GetClientCalculationCount();
            Console.WriteLine("C# GetClientCalculationCount: IsOk " + sharpCount.IsOk + ", " + sharpCount.CurrentCalcCount + " of " + sharpCount.MaximumCalcCount);
        }

        // one loaded wagon (rolling stock 9) from station `from` to 200109
        static ConsCom ComCons(int from, int rollingStock)
        {
            var cargo = new CargoCom { EtsngCode = 161005, GngCode = 10019000, Weight = 60f };
            var wagon = new WagonCom { Axis = 4, RsType = new RsTypeCom { RollingStockId = rollingStock }, Cargoes = new[] { cargo } };
            return new ConsCom
            {
                OnDate = DateTime.Today,
                RouteHeader = new RouteHeaderCom { StationFrom = new StationCom { ESR = from }, StationTo = new StationCom { ESR = 200109 } },
                Dispatch = new DispatchCom { DispatchType = (int)DispatchTypeIdEnum.WagonLoad, Speed = 1 },
                Wagons = new[] { wagon },
                CoeffCodes = new uint[0],
            };
        }

        static ConsSharp SharpCons()
        {
            var wagon = new WagonSharp { Axis = 4, RwAdminId = 22, RsType = new RsTypeSharp { RollingStockId = 9 } };
            wagon.Cargoes.Add(new CargoSharp { EtsngCode = 161005, GngCode = 10019000, RealWeight = 60f });
            return new ConsSharp
            {
                OnDate = DateTime.Today,
                RouteHeader = new RouteHeaderConsSharp { StationFrom = new StationSharp(200006, 22), StationTo = new StationSharp(200109, 22) },
                Dispatch = new DispatchWagonLoadSharp(),
                Wagons = new List<WagonSharp> { wagon },
                Locomotive = new ConsLocomotiveSharp(),
                SpecialRate = new ConsSpecialRateSharp(),
            };
        }
    }
}

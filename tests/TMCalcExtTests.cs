/*
 * Drives the extended calculator through its text command interface. Data is loaded with
 * TM_SETDATA, a numbered command runs with TM_EXECUTE, and the answer or failure is read back
 * through TM_GETRESULT and TM_GETLASTERROR. Against the running host every calculation ends in the
 * host's certificate error. Against a port with no host, the tests reach the input parsers and the
 * communication error. Private parsers and formatters are called by reflection, and the formatters
 * are fed results computed by the tariff provider service and converted to the calculator's types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMCalcExtended;
using Xunit;
using Tariff = LordaLia.Tariff.TariffProviderContracts;

namespace RailwayTariff.Tests
{
    public class TMCalcExtTests
    {
        // a valid 2.5 input: one loaded wagon (rolling stock 9, 60 t) from 20000 to 20109
        internal static readonly string[] Cons25 =
        {
            "05.01.2026", "20000,20100", "643,643", "0", "20000,20109", "-1", "20", "1", "1", "161005,10019000",
            "60", "69", "0", "9", "1", "4", "1", "0#0#00#0#0#0000#0#0#0#0#0#0#0#0#0#20#20", "0",
        };

        /// <summary>
        /// Points the calculator at a host and port written without a scheme.
        /// </summary>
        static TMCalcExt Calc(string address)
        {
            Hosts.Start();
            var calc = new TMCalcExt();
            calc.SetTMCalcServiceAdress(address);
            return calc;
        }

        /// <summary>
        /// Clears earlier data first, so input from a previous command on the same calculator
        /// cannot mix into this one.
        /// </summary>
        static string Execute(TMCalcExt calc, string command, string input)
        {
            calc.TM_CLEARDATA();
            calc.TM_SETDATA(input);
            return calc.TM_EXECUTE(command);
        }

        [Fact]
        public void SessionCommands()
        {
            var calc = Calc("localhost:18080");
            Assert.Equal("OK", calc.TM_LOGON());
            Assert.Equal("OK", calc.TM_LOCK());
            Assert.Equal("OK", calc.TM_UNLOCK());
            // An unknown command number is answered with the unsupported message, which is also
            // kept as the last error.
            Assert.Equal("Operation not supported!", Execute(calc, "9.9", "x"));
            Assert.Equal("Operation not supported!", calc.TM_GETLASTERROR());
            Assert.Equal("OK", calc.TM_CLEARDATA());
            // After TM_CLEARDATA no data is loaded, so command 2.1 fails its input checks.
            Assert.Equal("Input params error!", calc.TM_EXECUTE("2.1"));
            Assert.Equal("OK", calc.TM_LOGOFF());
            Assert.Equal("OK", calc.TM_SHUTDOWN());
            Assert.Equal("1.2", calc.ResultFormatVersion);
        }

        [Fact]
        public void CommandsCarryTheLicenceErrorAndLogIt()
        {
            var calc = Calc("localhost:18080");
            // Commands 2.1 and 2.5 with valid input, and 2.4 with none, all get past parsing and
            // reach the host, so each returns the certificate error as its result.
            foreach (var run in new[] { Tuple.Create("2.1", "20000,20050,20109"), Tuple.Create("2.4", ""), Tuple.Create("2.5", string.Join("\n", Cons25)) })
            {
                Execute(calc, run.Item1, run.Item2);
                Assert.Contains("Certificate not found for product key: TMCALCEXT", calc.TM_GETLASTERROR());
                Assert.Equal(calc.TM_GETLASTERROR(), calc.TM_GETRESULT());
            }
            calc.GetCalcCount();
            // The count query fails as well, and CalcCount then reads 0.
            Assert.StartsWith("Failed to check calc count", calc.TM_GETLASTERROR());
            Assert.Equal("0", calc.CalcCount);

            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TmCalcExt", "TmCalcExt.log");
            // FileShare.ReadWrite lets the file open even while another handle holds it for
            // writing; the text is read as UTF-16.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.Unicode))
                Assert.Contains("Certificate not found for product key: TMCALCEXT", reader.ReadToEnd());
        }

        [Fact]
        public void MalformedInputGivesInputParamsError()
        {
            // Nothing listens on port 18099, so getting the input error here shows that parsing
            // rejects these inputs before any call is made.
            var calc = Calc("localhost:18099");
            Assert.Equal("Input params error!", Execute(calc, "2.1", "20000"));
            string[] badWeight = (string[])Cons25.Clone();
            // Index 10 is the weight line, replaced by text that is not a number.
            badWeight[10] = "abc";
            Assert.Equal("Input params error!", Execute(calc, "2.5", string.Join("\n", badWeight)));
            Assert.Equal("Input params error!", calc.TM_GETLASTERROR());
            // too few lines fail in the parser, and the failure comes back as the answer
            Assert.Equal("Input params error!", Execute(calc, "2.5", string.Join("\n", Cons25.Take(5))));
        }

        [Fact]
        public void NoHostEndsInTheBuiltError()
        {
            var calc = Calc("localhost:18099");
            Execute(calc, "2.4", "");
            Assert.StartsWith("Communication exception", calc.TM_GETLASTERROR());
        }

        static T Private<T>(TMCalcExt calc, string name, params object[] args)
        {
            // Invoke copies out-parameter values back into the args array, which is how the tests
            // read the parsed objects afterwards.
            return (T)typeof(TMCalcExt).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(calc, args);
        }

        [Fact]
        public void InputParsersKeepAndCheckTheirFields()
        {
            var calc = Calc("localhost:18099");
            var args = new object[] { "20000,20050,20070,20109", null };
            // The first and last of the four stations are the ends, which leaves two via stations.
            Assert.True(Private<bool>(calc, "ParseRoute", args));
            Assert.Equal(2, ((RouteHeaderLight)args[1]).ViaStations.Count);
            // These two inputs differ only in the third field: 1 is accepted and 3 is refused.
            Assert.True(Private<bool>(calc, "ParseRouteLenght", "20*100*1*128", null));
            Assert.False(Private<bool>(calc, "ParseRouteLenght", "20*100*3*128", null));

            // special rates: sender, seller (the forwarder) and recipient in fields 11, 12 and 13 of line 18
            string[] input = (string[])Cons25.Clone();
            input[17] = "0#0#00#0#0#0000#0#0#0#0#0#1#2#3#0#20#20";
            var consArgs = new object[] { string.Join("\n", input), null, null, null, null };
            // ParseCons takes the input plus four out parameters, the first of which is the parsed
            // consignment.
            Assert.True(Private<bool>(calc, "ParseCons", consArgs));
            ConsSpecialRateLight rate = ((ConsLight)consArgs[1]).SpecialRate;
            Assert.Equal(new[] { 1, 2, 3 }, new[] { rate.Sender.Value, rate.Forwarder.Value, rate.Recipient.Value });
        }

        [Fact]
        public void ConsCargoesWithoutDispatchOrWithAnEmptyFirstWagon()
        {
            var loaded = new WagonLight();
            loaded.Cargoes.Add(new CargoLight());
            // A consignment with no Dispatch still yields the cargo of its one loaded wagon.
            Assert.Single(new ConsLight { WagonsSet = new List<List<WagonLight>> { new List<WagonLight> { loaded } } }.GetCargoes());

            var container = new ContainerLight();
            container.Cargoes.Add(new CargoLight());
            var carrier = new WagonLight { Containers = new List<ContainerLight> { container } };
            var cons = new ConsLight
            {
                Dispatch = new DispatchLight { DispatchBaseType = 2 },
                WagonsSet = new List<List<WagonLight>> { new List<WagonLight> { new WagonLight { WagonAdditional = true, Containers = new List<ContainerLight>() }, carrier } },
            };
            // An additional first wagon with no containers must not make the cargo of the
            // container on the carrier count as different.
            Assert.True(cons.CargoesIsAllSame());
        }

        [Fact]
        public void CalculatedRouteFormatsIntoRows()
        {
            // This route gives railway 1 with tariff length 150 and railway 2 with 350, so the
            // text is the segment count followed by railway=length pairs.
            Tariff.RouteCalcResult r = TariffProviderServiceTests.Service().CalcRoute(DateTime.Today,
                TariffProviderServiceTests.Header(1100, 2050, 2300), "TMCALCEXT", "uk-UA");
            string text = Private<string>(Calc("localhost:18099"), "RouteToString", TypesConverter.ConvertFromTariffRoute(DateTime.Today, r.Route));
            Assert.StartsWith("2" + Environment.NewLine + "1=150,2=350", text);

            // railway 1, 2, then 1 again: the count before the per-railway lines is the number of those lines
            r = TariffProviderServiceTests.Service().CalcRoute(DateTime.Today,
                TariffProviderServiceTests.Header(1100, 2050, 1300, 1400), "TMCALCEXT", "uk-UA");
            // By Header's code/1000 rule, the stations lie on railways 1, 2, 1 and 1.
            string[] lines = Private<string>(Calc("localhost:18099"), "RouteToString", TypesConverter.ConvertFromTariffRoute(DateTime.Today, r.Route)).Split('\n');
            Assert.Equal("3", lines[0]);
            Assert.Equal("2", lines[3]);
            Assert.Equal(2, lines.Skip(4).TakeWhile(l => l.Length > 0).Count());
        }

        [Fact]
        public void CalculatedConsFormatsEveryCountryUnit()
        {
            Tariff.ConsCalcResult calc = TariffProviderServiceTests.Service().CalcCons(DateTime.Today,
                TariffProviderServiceTests.Cons(TariffProviderServiceTests.Header(1100, 2050, 2300), 2, 30f), "TMCALCEXT", "uk-UA");
            // the first unit under rule 10/01 (normative document 5), and a name with braces
            calc.CountryResults[0].CountryUnits[0].NormDoc = 5;
            ((Tariff.TariffUnitBasic)calc.CountryResults[0].CountryUnits[0].Childs[0].Childs[0].Childs[0]).Name = "Rate {km}";
            // The host's extended result, with a maximum count of 500, is serialized and read back
            // as the calculator's proxy type, as a reply would be.
            var ext = VelraRenTests.AsProxy<TMCalcExtended.ServiceTariffProviderProxy.ConsCalcResultExt>(new PrivaFen.ConsCalcResultExt(calc, 500));
            ConsCalcResult cons = TypesConverter.ConvertFromTariffConsCalcResultExt(ext);
            Assert.Equal(500, cons.MaximumCalcCount);

            string text = Private<string>(Calc("localhost:18099"), "ConsToString", cons, new InputInfo { Axis = 4 });
            string[] rows = text.Split('\n');
            // per country unit: the tariff, the tariff unit and the two coefficient rows (codes 11 and 12)
            Assert.Equal(8, rows.TakeWhile(r => r.Length > 0).Count());
            // Only the first unit had NormDoc set to 5, and only its code-12 row carries 1 in the
            // second field.
            Assert.Contains("12#1#7500.0#", rows[3]);
            Assert.Contains("12#0#17500.0#", rows[7]);
            Assert.Contains("2 ваг по 60 т(розрахункова вага:60т). 17500.00", text);
            Assert.Contains("Base rate per km: 50.00", text);
            // The braces in the unit name appear in the text as they were written.
            Assert.Contains("Rate {km}", text);
            Assert.EndsWith("Термін доставки: " + calc.TravelTime, text);
        }
    }
}

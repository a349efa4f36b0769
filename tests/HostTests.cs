/*
 * Calls the calculation host's service over a real channel and checks how it answers without a
 * licence. State queries come back as a not-ready state carrying a message, while calculation
 * calls end in a fault. Each test opens its own client through Hosts.CalcClient, which makes sure
 * both service hosts are listening first.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using LordaLia.Tariff.TariffProviderContracts;
using PrivaFen;
using Xunit;

namespace RailwayTariff.Tests
{
    public class HostTests
    {
        /// <summary>
        /// Builds the caller description the host receives; only the product key changes between
        /// tests.
        /// </summary>
        static InstanceInfo Instance(string productKey)
        {
            return new InstanceInfo { ProductKey = productKey, UserName = "test", InstanceVersion = new Version(1, 0) };
        }

        /// <summary>
        /// Runs once per InlineData row, so both known product keys are checked.
        /// </summary>
        [Theory]
        [InlineData("VELRAREN")]
        [InlineData("TMCALCEXT")]
        public void ProductManagerStateIsNotReadyWithoutLicence(string productKey)
        {
            ProductManagerState state = Hosts.CalcClient().GetProductManagerState(Instance(productKey));
            Assert.False(state.IsOk);
            Assert.Contains("License missing or corrupted", state.ErrorMessage);
        }

        [Fact]
        public void UnknownProductKeyIsNotReady()
        {
            ProductManagerState state = Hosts.CalcClient().GetProductManagerState(Instance("OTHER"));
            Assert.False(state.IsOk);
            Assert.Contains("Unknown product key", state.ErrorMessage);
        }

        [Fact]
        public void CalculateConsEndsInTicketFault()
        {
            var cons = new Consignment();
            // ThrowsAny also accepts subclasses such as FaultException<T>; the consignment is
            // empty and one argument is passed as null.
            var ex = Assert.ThrowsAny<FaultException>(() => Hosts.CalcClient().CalculateCons(DateTime.Today, cons, null, Instance("VELRAREN"), "ru-RU"));
            Assert.Contains("Certificate not found for product key: VELRAREN", ex.Message);
        }

        [Fact]
        public void GetClientCalculationCountEndsInTicketFault()
        {
            var ex = Assert.ThrowsAny<FaultException>(() => Hosts.CalcClient().GetClientCalculationCount(Instance("TMCALCEXT")));
            Assert.Contains("Certificate not found for product key: TMCALCEXT", ex.Message);
        }
    }
}

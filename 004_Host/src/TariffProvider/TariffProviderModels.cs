/*
 * Consignment result that adds the ticket's maximum calculation count to the tariff provider's
 * result.
 */
using System.Runtime.Serialization;

using LordaLia.Tariff.TariffProviderContracts;

namespace PrivaFen
{
    [DataContract]
    public class ConsCalcResultExt: ConsCalcResult
    {
        [DataMember]
        public int MaximumCalcCount { get; private set; }

        /// <summary>
        /// Copies each base property by hand, so a property added to ConsCalcResult reaches clients
        /// only once it is also copied here.
        /// </summary>
        public ConsCalcResultExt(ConsCalcResult obj, int maximumCalcCount)
        {
            CalcCount = obj.CalcCount;
            CalcNotifications = obj.CalcNotifications;
            Route = obj.Route;
            CalculationOnDate = obj.CalculationOnDate;
            CargoWeight = obj.CargoWeight;
            CountryResults = obj.CountryResults;
            CultureName = obj.CultureName;
            GroupCount = obj.GroupCount;
            IsResaltOk = obj.IsResaltOk;
            ProviderInfo = obj.ProviderInfo;
            ReasonCalculation = obj.ReasonCalculation;
            SourceConsId = obj.SourceConsId;
            Tariff = obj.Tariff;
            TravelTime = obj.TravelTime;
            MaximumCalcCount = maximumCalcCount;
        }
    }
}

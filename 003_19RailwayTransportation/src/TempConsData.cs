/*
 * Groups one country unit, tariff result and tariff unit result, all service proxy types.
 */
using TMCalcExtended.ServiceTariffProviderProxy;

namespace TMCalcExtended
{
    class TempConsData
    {
        public CountryUnit CountryUnint { get; set; }
        public TariffResult Tariff { get; set; }
        public TariffUnitResult TariffUnit { get; set; }
    }
}

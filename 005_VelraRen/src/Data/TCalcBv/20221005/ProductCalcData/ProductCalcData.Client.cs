using System.ServiceModel;

namespace FenviTo.ServiceTariffProviderProxy
{
    internal partial class ProductManagerState
    {
    }

    internal partial class ConsCalcResultExt
    {
    }

    internal partial class InstanceInfo
    {
    }
}

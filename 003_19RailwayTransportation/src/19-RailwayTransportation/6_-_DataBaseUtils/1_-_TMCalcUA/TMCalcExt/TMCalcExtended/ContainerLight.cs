using System.Runtime.Serialization;
using TariffProviderContracts;

namespace TMCalcExtended
{
  [DataContract]
  internal class ContainerLight:BoxBaseLight
  {
  }
}

/*
 * Data-contract container type that adds nothing to BoxBaseLight.
 */
using System.Runtime.Serialization;

namespace TMCalcExtended
{
  [DataContract]
  internal class ContainerLight:BoxBaseLight
  {
  }
}

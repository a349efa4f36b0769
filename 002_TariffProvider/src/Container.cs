/*
 * A BoxBase subtype with no members of its own, serialized as its own data contract and held in
 * Wagon.Containers.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class Container : BoxBase
    {
        public Container()
        {
        }
    }
}

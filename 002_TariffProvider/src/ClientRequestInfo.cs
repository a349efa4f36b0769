/*
 * Carries a pair of licence ids, old and new, as a serializable request to replace one licence
 * with the other.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class ReplaceLicensesRequest
    {
        [DataMember]
        public string LicenceIdOld { get; set; }

        [DataMember]
        public string LicenceIdNew { get; set; }
    }
}

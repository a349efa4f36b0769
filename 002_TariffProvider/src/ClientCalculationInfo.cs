/*
 * Serializable record of one client's calculation activity: client id, an existence flag, the
 * current calculation count and UTC times of the first and last calculation.
 */
using System;
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class ClientCalculationInfo
    {
        [DataMember]
        public string ClientId { get; set; }

        [DataMember]
        public bool ClientExist { get; set; }

        [DataMember]
        public int CurrentCalcCount { get; set; }

        [DataMember]
        public DateTime LastCalcTimeUTC { get; set; }

        [DataMember]
        public DateTime FirstCalcTimeUTC { get; set; }
    }
}

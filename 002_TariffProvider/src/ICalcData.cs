/*
 * A WCF service contract with two operations. One returns calculation info for a list of client
 * ids, and the other replaces licenses from a batch of requests. Both declare string and
 * NotImplementedException faults that callers may receive.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface ICalcData
    {
        [OperationContract]
        [FaultContract(typeof(string))]
        [FaultContract(typeof(NotImplementedException))]
        List<ClientCalculationInfo> GetClientCalculationInfo(List<string> clientID);

        [OperationContract]
        [FaultContract(typeof(string))]
        [FaultContract(typeof(NotImplementedException))]
        void ReplaceLicenses(List<ReplaceLicensesRequest> requests);
    }
}

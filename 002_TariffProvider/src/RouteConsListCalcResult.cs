/*
 * The reply from CalculateRouteConsList. One status, provider text and date cover the whole batch,
 * while each header's outcome sits in its own RouteConsCalcResult.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class RouteConsListCalcResult
    {
        private bool _isResaltOk;
        [DataMember]
        public bool IsResaltOk
        {
            get { return _isResaltOk; }
            set { _isResaltOk = value; }
        }

        private string _providerInfo = string.Empty;
        [DataMember]
        public string ProviderInfo
        {
            get { return _providerInfo; }
            set { _providerInfo = value; }
        }

        private DateTime _calculationOnDate;
        [DataMember]
        public DateTime CalculationOnDate
        {
            get { return _calculationOnDate; }
            set { _calculationOnDate = value; }
        }

        /// <summary>
        /// Starts empty on construction. Each entry has its own IsResaltOk, so one failed header
        /// does not have to hide the rest.
        /// </summary>
        private List<RouteConsCalcResult> _routeConsCalcResults = new List<RouteConsCalcResult>();
        [DataMember]
        public List<RouteConsCalcResult> RouteConsCalcResults
        {
            get { return _routeConsCalcResults; }
            set { _routeConsCalcResults = value; }
        }
    }
}

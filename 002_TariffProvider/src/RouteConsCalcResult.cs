/*
 * The reply from ITariffProvider.CalculateRouteCons. It has the same status fields as
 * RouteCalcResult but carries a RouteCons with all legs instead of a single Route.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class RouteConsCalcResult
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

        private List<NotificationItem> _calcNotification = new List<NotificationItem>();
        [DataMember]
        public List<NotificationItem> CalcNotifications
        {
            get { return _calcNotification; }
            set { _calcNotification = value; }
        }

        /// <summary>
        /// Holds a RouteCons despite the property name Route, so callers reach the legs through
        /// RouteSupply, RouteTo and RouteBack.
        /// </summary>
        private RouteCons _route;
        [DataMember]
        public RouteCons Route
        {
            get { return _route; }
            set { _route = value; }
        }
    }
}

/*
 * Groups the up to three legs of one consignment trip, each a Route: supply of empty wagons to the
 * start, the direct trip and the return trip. It also keeps the RouteHeaderCons they came from and
 * a custom-route flag.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class RouteCons
    {
        public RouteCons() 
        { 
        }

        /// <summary>
        /// Keeps the header reference. RouteHeaderCons.GetRouteHeader can then derive a separate
        /// header for each leg.
        /// </summary>
        public RouteCons(RouteHeaderCons header)
        {
            _header = header;
        }

        private RouteHeaderCons _header;
        [DataMember]
        public RouteHeaderCons Header
        {
            get { return _header; }
            set { _header = value; }
        }

        private bool _isCustomRoute;
        [DataMember]
        public bool IsCustomRoute
        {
            get { return _isCustomRoute; }
            set { _isCustomRoute = value; }
        }

        private string _comments;
        [DataMember]
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// The field name is spelled _routeSupplay, but the property is RouteSupply; the property
        /// name is what callers use.
        /// </summary>
        private Route _routeSupplay;
        [DataMember]
        public Route RouteSupply
        {
            get { return _routeSupplay; }
            set { _routeSupplay = value; }
        }

        private Route _routeTo;
        [DataMember]
        public Route RouteTo
        {
            get { return _routeTo; }
            set { _routeTo = value; }
        }

        private Route _routeBack;
        [DataMember]
        public Route RouteBack
        {
            get { return _routeBack; }
            set { _routeBack = value; }
        }
    }
}

/*
 * The outcome of a single route calculation: the request header, the real and tariff lengths, the
 * station-by-station trace and the segments per railway administration.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class Route
    {
        public Route()
        {
        }

        /// <summary>
        /// Stores the caller's header object itself rather than a copy.
        /// </summary>
        public Route(RouteHeader header)
        {
            _header = header;
        }

        private RouteHeader _header;
        [DataMember]
        public RouteHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        private int _routeLength;
        [DataMember]
        public int RouteLength
        {
            get { return _routeLength; }
            set { _routeLength = value; }
        }

        /// <summary>
        /// Kept apart from RouteLength because the tariff distance can differ from the physical
        /// one.
        /// </summary>
        private int _routeTariffLength;
        [DataMember]
        public int RouteTariffLength
        {
            get { return _routeTariffLength; }
            set { _routeTariffLength = value; }
        }

        private List<RouteTrace> _routeTrace;
        [DataMember]
        public List<RouteTrace> RouteTrace
        {
            get { return _routeTrace; }
            set { _routeTrace = value; }
        }

        private List<RouteSegment> _rwAdminsSegments;
        [DataMember]
        public List<RouteSegment> RwAdminsSegments
        {
            get { return _rwAdminsSegments; }
            set { _rwAdminsSegments = value; }
        }

        /// <summary>
        /// Only the trace decides this. A route with RouteLength 1200 but a null or empty
        /// RouteTrace reports false, and one trace entry is enough for true.
        /// </summary>
        public bool IsCalculated()
        {
            return _routeTrace != null && _routeTrace.Count > 0;
        }
    }
}

/*
 * Route result holding a header, total and tariff lengths, a trace array and per-administration
 * segments. Both arrays start empty. They are read through index getters that return null on a bad
 * index and counts that treat null as empty.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("e7a59000-5a8c-4653-81ef-55454891548c")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RouteCom : IRouteCom
    {
        public RouteHeaderCom Header { get; internal set; }

        public int RouteLength { get; internal set; }

        public int RouteTariffLength { get; internal set; }

        public RouteTraceCom[] RouteTrace { get; internal set; }

        public RouteSegmentCom[] RwAdminsSegments { get; internal set; }

        
        /// <summary>
        /// Creates a header and empty arrays, so a new route reports zero trace items and zero
        /// segments, and its header is not null.
        /// </summary>
        public RouteCom()
        {
            Header = new RouteHeaderCom();
            RouteTrace = new RouteTraceCom[0];
            RwAdminsSegments = new RouteSegmentCom[0];
        }

       
        /// <summary>
        /// Returns null for any index outside 0 to GetRouteTraceCount minus one.
        /// </summary>
        public RouteTraceCom GetRouteTraceByIdx(int index)
        {
            if (RouteTrace == null || index < 0 || index >= RouteTrace.Length)
            {
                return null;
            }
            return RouteTrace[index];
        }

       
        public int GetRouteTraceCount()
        {
            if (RouteTrace == null)
            {
                return 0;
            }
            return RouteTrace.Length;
        }

        
        /// <summary>
        /// Same bounds rule for segments; a null array also gives null.
        /// </summary>
        public RouteSegmentCom GetRwAdminsSegmentByIdx(int index)
        {
            if (RwAdminsSegments == null || index < 0 || index >= RwAdminsSegments.Length)
            {
                return null;
            }
            return RwAdminsSegments[index];
        }

       
        public int GetRwAdminsSegmentCount()
        {
            if (RwAdminsSegments == null)
            {
                return 0;
            }
            return RwAdminsSegments.Length;
        }
    }
}

/*
 * Holds a computed route: a header, real and tariff lengths, the station trace and segment data. A
 * helper finds where consecutive trace stations change RwAdminId.
 */
using System.Collections.Generic;

namespace TMCalcExtended
{
  internal class RouteLight
  {
    private RouteHeaderLight _header = null;
    public RouteHeaderLight Header { get { return _header; } set { _header = value; } }
    private int _routeLength = 0;
    public int RouteLength { get { return _routeLength; } set { _routeLength = value; } }
    private int _routeTariffLength = 0;
    public int RouteTariffLength { get { return _routeTariffLength; } set { _routeTariffLength = value; } }
    private List<RouteTraceLight> _routeTrace = new List<RouteTraceLight>();
    public List<RouteTraceLight> RouteTrace { get { return _routeTrace; } set { _routeTrace = value; } }
    private List<RouteSegmentLight> _rwAdminsSegments = new List<RouteSegmentLight>();
    public List<RouteSegmentLight> RwAdminsSegments { get { return _rwAdminsSegments; } set { _rwAdminsSegments = value; } }

    public RouteLight() { }

    public RouteLight(RouteHeaderLight header)
    {
      // Copies the header, so later edits to the caller's header leave this route unchanged; a
      // null argument yields a header with default values.
      _header = new RouteHeaderLight(header);
    }

    public static List<StationLight> GetBorderCrossings(RouteLight route)
    {
      List<StationLight> borderCrossings = new List<StationLight>(30);
      if (route != null && route.RouteTrace.Count > 0)
      {
        // Starting from the first station's admin means index 0 never triggers, so i - 1 is always
        // a valid index.
        int lastRwAdmin = route.RouteTrace[0].Station.RwAdminId;
        for (int i = 0; i < route.RouteTrace.Count; i++)
        {
          if (lastRwAdmin != route.RouteTrace[i].Station.RwAdminId)
          {
            // Each change adds the last station before it and the first station after it, so
            // admins 10, 10, 20, 20, 30 give stations at indices 1, 2, then 3, 4.
            borderCrossings.Add(route.RouteTrace[i - 1].Station);
            borderCrossings.Add(route.RouteTrace[i].Station);
            lastRwAdmin = route.RouteTrace[i].Station.RwAdminId;
          }
        }
      }
      return borderCrossings;
    }

    public bool IsCalculated()
    {
      // Either length being nonzero marks the route as calculated.
      return (this._routeLength != 0 || this._routeTariffLength != 0) ? true : false;
    }

    public override string ToString()
    {
      return _header == null ? string.Empty : _header.ToString();
    }
  }
}

/*
 * Pairs a station with its distance along a route, and joins trace lists end to end.
 */
using System.Collections.Generic;
using System.Linq;

namespace TMCalcExtended
{
  internal class RouteTraceLight
  {
    private StationLight _station = null;
    public StationLight Station {  get { return _station; }  set { _station = value; } }
    private int _distance = 0;
    public int Distance {  get { return _distance; }  set { _distance = value; } }
    
    public static int Combine(List<RouteTraceLight> total, List<RouteTraceLight> added)
    {
      if (added.Count > 0)
      {
        // Only the copies are shifted, so the caller's added list stays as it is while total is
        // extended in place.
        var addedClone = added.Select(p => new RouteTraceLight { Station = p.Station, Distance = p.Distance }).ToList();
        // If total ends at the station that added starts with, distances are rebased and the
        // repeat is dropped. For example, total ends at station 7 at 120 and added is 7 at 0 then
        // 8 at 40, so 8 is appended at 160 and 160 is returned.
        if (total.Count > 0 && total[total.Count - 1].Station.Id == addedClone[0].Station.Id)
        {
          var distOffset = total[total.Count - 1].Distance - addedClone[0].Distance;
          addedClone.ForEach(p => { p.Distance += distOffset; });
          addedClone.RemoveAt(0);
        }
        total.AddRange(addedClone);
      }

      return total.Count > 0 ? total[total.Count - 1].Distance : 0;
    }

    public override string ToString()
    {
      return $"{_distance} \t{_station.ToString()}";
    }
  }
}

/*
 * Extends the route header with a wagon-supply station placed before the route and a return
 * station placed after it. Equality and hashing both come from the resulting station list, so
 * headers with the same station ids match whatever their other fields hold.
 */
namespace TMCalcExtended
{
  internal class RouteHeaderConsLight:RouteHeaderLight
  {
    private StationLight _stationFromWagonsSupply;
    private StationLight _stationToBack;

    public RouteHeaderConsLight() : base() { }

    public RouteHeaderConsLight(RouteHeaderLight header) : base(header) { }

    /// <summary>
    /// Chosen only when the argument's static type is RouteHeaderConsLight; through the base-typed
    /// overload both extra stations stay null.
    /// </summary>
    public RouteHeaderConsLight(RouteHeaderConsLight header) : base(header)
    {
      _stationFromWagonsSupply = header.StationFromWagonsSupply;
      _stationToBack = header.StationToBack;
    }

    public StationLight StationFromWagonsSupply
    {
      get { return _stationFromWagonsSupply; }
      set { _stationFromWagonsSupply = value; }
    }

    public StationLight StationToBack
    {
      get { return _stationToBack; }
      set { _stationToBack = value; }
    }

    public override string GetStationList()
    {
      // Either extra station is left out when null: supply 5, route 1 to 3 and no return give
      // "5\r\n1\r\n3\r\n".
      return $"{(_stationFromWagonsSupply != null ? $"{_stationFromWagonsSupply.Id}\r\n" : string.Empty)}{base.GetStationList()}{(_stationToBack != null ? $"{_stationToBack.Id}\r\n" : string.Empty)}";
    }

    public override int GetHashCode()
    {
      return GetStationList().GetHashCode();
    }

    public override bool Equals(object obj)
    {
      RouteHeaderConsLight header = obj as RouteHeaderConsLight;
      return header != null && GetStationList() == header.GetStationList();
    }
  }
}

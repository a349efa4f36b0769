/*
 * Describes a route by endpoints, via stations, countries, membership flags and formation type,
 * and renders its station ids as text that subclasses use for equality. The copy constructor
 * copies each field into a new via-station list that shares the station objects.
 */
using System.Collections.Generic;
using System.Text;

namespace TMCalcExtended
{
  internal class RouteHeaderLight
  {
    private string _name = string.Empty;
    private bool _typeFormationAutoSelection;
    private KeyValuePair<string, int> _typeFormation;
    private KeyValuePair<string, int> _countrySource;
    private KeyValuePair<string, int> _countryTarget;
    /// <summary>
    /// Both membership flags default to true; the other fields start at their type defaults.
    /// </summary>
    private bool _isTaMemberSource = true;
    private bool _isTaMemberTarget = true;
    private StationLight _stationFrom;
    private StationLight _stationTo;
    private List<StationLight> _viaStations = new List<StationLight>();
    public RouteHeaderLight() { }

    public RouteHeaderLight(RouteHeaderLight header)
    {
      // A null header leaves this instance at its defaults.
      if (header != null)
      {
        _name = header._name;
        _typeFormationAutoSelection = header.TypeFormationAutoSelection;
        _typeFormation = header.TypeFormation;
        _countrySource = header.CountrySource;
        _countryTarget = header.CountryTarget;
        _isTaMemberSource = header.IsTaMemberSource;
        _isTaMemberTarget = header.IsTaMemberTarget;
        _stationFrom = header.StationFrom;
        _stationTo = header.StationTo;
        _viaStations.AddRange(header.ViaStations);
      }
    }

    /// <summary>
    /// Every instance shares this builder. GetStationList clears it first, so each result holds
    /// only the calling header's stations.
    /// </summary>
    private static StringBuilder _sBuilder = new StringBuilder(100);

    public string Name
    {
      get
      {
        // A null or empty name falls back to ToString.
        if (string.IsNullOrEmpty(_name))
          return ToString();
        return _name;
      }
      set { _name = value; }
    }

    public bool TypeFormationAutoSelection
    {
      get { return _typeFormationAutoSelection; }
      set { _typeFormationAutoSelection = value; }
    }

    public KeyValuePair<string, int> TypeFormation
    {
      get { return _typeFormation; }
      set { _typeFormation = value; }
    }

    public KeyValuePair<string, int> CountrySource
    {
      get { return _countrySource; }
      set { _countrySource = value; }
    }

    public KeyValuePair<string, int> CountryTarget
    {
      get { return _countryTarget; }
      set { _countryTarget = value; }
    }

    public bool IsTaMemberSource
    {
      get { return _isTaMemberSource; }
      set { _isTaMemberSource = value; }
    }

    public bool IsTaMemberTarget
    {
      get { return _isTaMemberTarget; }
      set { _isTaMemberTarget = value; }
    }

    public StationLight StationFrom
    {
      get { return _stationFrom; }
      set { _stationFrom = value; }
    }

    public StationLight StationTo
    {
      get { return _stationTo; }
      set { _stationTo = value; }
    }

    public List<StationLight> ViaStations
    {
      get { return _viaStations; }
      set { _viaStations = value; }
    }

    /// <summary>
    /// Writes one id per line: the from station first, then the via stations in order, then the to
    /// station, so 1 via 2 to 3 gives "1\r\n2\r\n3\r\n". StationFrom and StationTo must be set,
    /// because their Id is read unconditionally.
    /// </summary>
    public virtual string GetStationList()
    {
      _sBuilder.Clear();
      _sBuilder.AppendFormat("{0}\r\n", StationFrom.Id);
      // A null ViaStations list is allowed and adds nothing.
      if (ViaStations != null)
      {
        foreach (var viaSt in ViaStations)
        {
          _sBuilder.AppendFormat("{0}\r\n", viaSt.Id);
        }
      }
      _sBuilder.AppendFormat("{0}\r\n", StationTo.Id);
      return _sBuilder.ToString();
    }
  }
}

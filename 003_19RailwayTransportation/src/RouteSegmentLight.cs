/*
 * Describes one stretch of a route between a first and a last station, with real and tariff
 * lengths and two label/code classifications. RouteLight keeps a list of these in
 * RwAdminsSegments. Lengths start at zero and stations at null.
 */
using System.Collections.Generic;

namespace TMCalcExtended
{
  internal class RouteSegmentLight
  {
    private StationLight _firstStation = null;
    public StationLight FirstStation {  get { return _firstStation; }  set { _firstStation = value; } }
    private StationLight _lastStation = null;
    public StationLight LastStation {  get { return _lastStation; }  set { _lastStation = value; } }
    private int _realLength = 0;
    public int RealLength { get { return _realLength; } set { _realLength = value; } }
    private int _tariffLength = 0;
    public int TariffLength { get { return _tariffLength; } set { _tariffLength = value; } }
    private KeyValuePair<string, int> _postsType;
    public KeyValuePair<string, int> PostsType { get { return _postsType; } set { _postsType = value; } }
    private KeyValuePair<string, int> _transportationKind;
    public KeyValuePair<string, int> TransportationKind { get { return _transportationKind; } set { _transportationKind = value; } }
  }
}

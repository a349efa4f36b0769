/*
 * Models a route made of up to three legs: empty wagons supplied to loading, the loaded run and
 * the empty return. RouteConsLight holds the three legs under a header that adds custom supply and
 * return stations. Each RouteLight leg carries a header, actual and tariff lengths, a station
 * trace with cumulative distances and per-railway segments. A leg counts as calculated once either
 * of its lengths is nonzero. GetEntireRoute merges the legs in the order supply, loaded, return
 * into one RouteLight, using RouteTraceLight.Combine so that a shared junction station appears
 * once and distances run on from the previous leg. Composite headers compare and hash only by
 * their newline-separated list of station ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenviTo
{
    /// <summary>
    /// Состовляющие части маршрута следования
    /// </summary>
    internal class RouteConsLight
    {
        /// <summary>
        /// Which legs exist depends on the constructor: the default one creates all three, the
        /// header constructor none, and the single-route constructor only RouteTo. A null leg is
        /// treated as absent by IsCalculated, the length sums and GetEntireRoute.
        /// </summary>
        private RouteHeaderConsLight _header;
        // составляющие маршрута
        private RouteLight _routeSupply;
        private RouteLight _routeTo;
        private RouteLight _routeBack;
        // доп информация
        /// <summary>
        /// пользовательский маршрут?
        /// </summary>
        private bool _isCustomRoute;
        /// <summary>
        /// Пользовательский комментарий
        /// </summary>
        private string _comments;

        /// <summary>
        /// Создание не инициализированого маршрута
        /// </summary>
        public RouteConsLight()
        {
            // All three legs exist but have zero lengths and null headers, so IsCalculated stays
            // false until lengths are set on each of them.
            _header = new RouteHeaderConsLight();
            _routeSupply = new RouteLight();
            _routeTo = new RouteLight();
            _routeBack = new RouteLight();
        }
        /// <summary>
        /// Cоздание инициализированого маршрута без его составляющих
        /// </summary>
        /// <param name="header"></param>
        public RouteConsLight(RouteHeaderConsLight header)
        {
            // All legs stay null, so IsCalculated is false until RouteTo is assigned. The header
            // must be non-null, because the copy constructor reads its custom stations.
            _header = new RouteHeaderConsLight(header);
        }

        /// <summary>
        /// Создание маршрута состоящего из одной составляющей
        /// </summary>
        /// <param name="route"></param>
        public RouteConsLight(RouteLight route)
        {
            // The header is copied through the plain-header overload, so the custom supply and
            // return stations stay null and GetStationList leaves them out. The route itself is
            // stored by reference, not copied.
            _header = new RouteHeaderConsLight(route.Header);
            _routeTo = route;
        }

        /// <summary>
        /// Заголовок состовного маршрута
        /// </summary>
        public RouteHeaderConsLight Header
        {
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        /// Пользовательский маршрут?
        /// </summary>
        public bool IsCustomRoute
        {
            get { return _isCustomRoute; }
            set { _isCustomRoute = value; }
        }

        /// <summary>
        /// Пользовательский комментарий
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// Маршрут следования порожних вагонов
        /// </summary>
        public RouteLight RouteSupply
        {
            get { return _routeSupply; }
            set { _routeSupply = value; }
        }

        /// <summary>
        /// Маршрут следования груженых вагонов
        /// </summary>
        public RouteLight RouteTo
        {
            get { return _routeTo; }
            set { _routeTo = value; }
        }

        /// <summary>
        /// Маршрут следования порожних вагонов назад
        /// </summary>
        public RouteLight RouteBack
        {
            get { return _routeBack; }
            set { _routeBack = value; }
        }

        /// <summary>
        /// RouteTo is required and must be calculated. Supply and return are optional, but if
        /// present they must also be calculated. For example, after the default constructor with
        /// only RouteTo's lengths set, the zero-length supply and return legs make this false.
        /// </summary>
        public bool IsCalculated()
        {
            return (_routeSupply == null || _routeSupply.IsCalculated()) && (_routeTo != null && _routeTo.IsCalculated()) &&
                    (_routeBack == null || _routeBack.IsCalculated());
        }

        /// <summary>
        /// Returns 0 unless the whole route is calculated. Otherwise it sums the actual lengths of
        /// the legs that are present; for example, supply 120, loaded 800 and no return gives 920.
        /// </summary>
        public int GetLength()
        {
            int result = 0;
            if (IsCalculated())
            {
                result += _routeSupply == null ? 0 : _routeSupply.RouteLength;
                result += _routeTo == null ? 0 : _routeTo.RouteLength;
                result += _routeBack == null ? 0 : _routeBack.RouteLength;
            }
            return result;
        }
        /// <summary>
        /// Works like GetLength but sums the tariff lengths, which can differ from the actual ones.
        /// </summary>
        public int GetTariffLength()
        {
            int result = 0;
            if (IsCalculated())
            {
                result += _routeSupply == null ? 0 : _routeSupply.RouteTariffLength;
                result += _routeTo == null ? 0 : _routeTo.RouteTariffLength;
                result += _routeBack == null ? 0 : _routeBack.RouteTariffLength;
            }
            return result;
        }

        /// <summary>
        /// Returns null unless the route is calculated. Since IsCalculated requires RouteTo, the
        /// result is non-null in every other case.
        /// </summary>
        public RouteLight GetEntireRoute()
        {
            RouteLight routeLight = null;
            if (IsCalculated())
            {
                if (_routeSupply != null)
                {
                    // The RouteLight header constructor copies the header into a new object with
                    // its own via-station list. Appending via stations later therefore leaves the
                    // supply leg's list unchanged, although the station objects themselves are
                    // shared.
                    routeLight = new RouteLight(_routeSupply.Header)
                    {
                        RouteLength = _routeSupply.RouteLength,
                        RouteTariffLength = _routeSupply.RouteTariffLength
                    };
                    routeLight.RouteTrace.AddRange(_routeSupply.RouteTrace);
                    routeLight.RwAdminsSegments.AddRange(_routeSupply.RwAdminsSegments);
                }
                if (_routeTo != null)
                {
                    // routeLight is null here only when there is no supply leg. In that case the
                    // loaded leg's header and trace start the merged route, and its lengths are
                    // added to zero below.
                    if (routeLight == null)
                    {
                        routeLight = new RouteLight(_routeTo.Header);
                        routeLight.RouteTrace.AddRange(_routeTo.RouteTrace);
                    }
                    else
                    {
                        // The end of the merged route moves to the loaded leg's target country,
                        // station and formation type. The source side stays as the supply leg set
                        // it, and the loaded leg's via stations are appended.
                        routeLight.Header.CountryTarget = _routeTo.Header.CountryTarget;
                        routeLight.Header.StationTo = _routeTo.Header.StationTo;
                        routeLight.Header.TypeFormation = _routeTo.Header.TypeFormation;
                        routeLight.Header.ViaStations.AddRange(_routeTo.Header.ViaStations);
                        // Joins the traces so that the junction station shared by the two legs
                        // appears once, with the loaded leg's distances shifted to continue from
                        // the supply leg's end.
                        RouteTraceLight.Combine(routeLight.RouteTrace, _routeTo.RouteTrace);
                    }
                    routeLight.RouteLength += _routeTo.RouteLength;
                    routeLight.RouteTariffLength += _routeTo.RouteTariffLength;
                    routeLight.RwAdminsSegments.AddRange(_routeTo.RwAdminsSegments);
                }
                // The return leg is merged the same way, except that TypeFormation keeps the value
                // set by the earlier legs.
                if (_routeBack != null)
                {
                    if (routeLight == null)
                    {
                        routeLight = new RouteLight(_routeBack.Header);
                        routeLight.RouteTrace.AddRange(_routeBack.RouteTrace);
                    }
                    else
                    {
                        routeLight.Header.CountryTarget = _routeBack.Header.CountryTarget;
                        routeLight.Header.StationTo = _routeBack.Header.StationTo;
                        routeLight.Header.ViaStations.AddRange(_routeBack.Header.ViaStations);
                        RouteTraceLight.Combine(routeLight.RouteTrace, _routeBack.RouteTrace);
                    }
                    // Lengths accumulate across the legs. For example, 120, 800 and 790 km give a
                    // merged RouteLength of 1710.
                    routeLight.RouteLength += _routeBack.RouteLength;
                    routeLight.RouteTariffLength += _routeBack.RouteTariffLength;
                    routeLight.RwAdminsSegments.AddRange(_routeBack.RwAdminsSegments);
                }
            }

            return routeLight;
        }

        public override string ToString()
        {
            return _header == null ? string.Empty : _header.ToString();
        }
    }



    /// <summary>
    /// Заголовок маршрута
    /// </summary>
    internal class RouteHeaderLight
    {
        #region private fields
        /// <summary>
        /// Вид отправки
        /// </summary>
        private KeyValuePair<string, int> _typeFormation;
        /// <summary>
        /// Страна отправления
        /// </summary>
        private KeyValuePair<string, int> _countrySource;
        /// <summary>
        /// Страна назначения
        /// </summary>
        private KeyValuePair<string, int> _countryTarget;
        /// <summary>
        /// Станция отправления
        /// </summary>
        private StationLight _stationFrom;
        /// <summary>
        /// Станция назначения
        /// </summary>
        private StationLight _stationTo;
        /// <summary>
        /// Список станций между отправлением и назначением
        /// </summary>
        private List<StationLight> _viaStations = new List<StationLight>();
        /// <summary>
        /// Длина участка назначения, который надо считать без других участков. (был когда-то такой ф-ционал) Пока запасной вариант.
        /// </summary>
        private List<TariffSegmentSettingsLight> _segmentsTariffLenght = new List<TariffSegmentSettingsLight>();
        #endregion

        /// <summary>
        /// Заголовок маршрута
        /// </summary>
        public RouteHeaderLight()
        {
            // The empty stations let GetStationList read Id values without a null check.
            _stationFrom = new StationLight();
            _stationTo = new StationLight();
        }

        /// <summary>
        /// A shallow copy: station objects are shared, while via stations go into this header's own
        /// list. SegmentsTariffLenght is not copied and starts empty. With a null source, both
        /// stations stay null.
        /// </summary>
        public RouteHeaderLight(RouteHeaderLight header)
        {
            if (header != null)
            {
                _typeFormation = header.TypeFormation;
                _countrySource = header.CountrySource;
                _countryTarget = header.CountryTarget;
                _stationFrom = header.StationFrom;
                _stationTo = header.StationTo;
                _viaStations.AddRange(header.ViaStations);
            }
        }

        #region свойства
        /// <summary>
        /// Вид отправки
        /// </summary>
        public KeyValuePair<string, int> TypeFormation
        {
            get { return _typeFormation; }
            set { _typeFormation = value; }
        }

        /// <summary>
        /// Страна отправления
        /// </summary>
        public KeyValuePair<string, int> CountrySource
        {
            get { return _countrySource; }
            set { _countrySource = value; }
        }

        /// <summary>
        /// Страна назначения
        /// </summary>
        public KeyValuePair<string, int> CountryTarget
        {
            get { return _countryTarget; }
            set { _countryTarget = value; }
        }

        /// <summary>
        /// Станция отправления
        /// </summary>
        public StationLight StationFrom
        {
            get { return _stationFrom; }
            set { _stationFrom = value; }
        }

        /// <summary>
        /// Станция назначения
        /// </summary>
        public StationLight StationTo
        {
            get { return _stationTo; }
            set { _stationTo = value; }
        }

        /// <summary>
        /// Список станций между отправлением и назначением
        /// </summary>
        public List<StationLight> ViaStations
        {
            get { return _viaStations; }
            set { _viaStations = value; }
        }

        /// <summary>
        /// Длина участка назначения, который надо считать без других участков.
        /// </summary>
        public List<TariffSegmentSettingsLight> SegmentsTariffLenght
        {
            get { return _segmentsTariffLenght; }
            set { _segmentsTariffLenght = value; }
        }
        #endregion
        /// <summary>
        /// A single buffer shared by every header, reused by GetStationList, which clears it at the
        /// start of each call.
        /// </summary>
        private static StringBuilder _sBuilder = new StringBuilder(100);
        /// <summary>
        /// Получить код маршрута из списка станций
        /// </summary>
        /// <returns></returns>
        public virtual string GetStationList()
        {
            // Each id is followed by CRLF, in the order start, via stations, end. For example,
            // start 100, via 200 and end 300 give "100\r\n200\r\n300\r\n". A null StationFrom or
            // StationTo throws.
            _sBuilder.Clear();
            _sBuilder.AppendFormat("{0}\r\n", StationFrom.Id);
            if (ViaStations != null)
            {
                foreach (var viaStation in ViaStations)
                {
                    _sBuilder.AppendFormat("{0}\r\n", viaStation.Id);
                }
            }
            _sBuilder.AppendFormat("{0}\r\n", StationTo.Id);

            return _sBuilder.ToString();
        }
    }

    internal class RouteHeaderConsLight : RouteHeaderLight
    {
        /// <summary>
        /// Пользовательская станция подачи вагонов на погрузку
        /// </summary>
        private StationLight _stationFromWagonsSupply;

        /// <summary>
        /// Пользовательская станция подачи возвратных вагонов
        /// </summary>
        private StationLight _stationToBack;

        /// <summary>
        /// Заголовок маршрута
        /// </summary>
        public RouteHeaderConsLight() 
            :base()
        {
            // The custom stations start as empty objects with Id 0, so GetStationList includes
            // "0\r\n" lines for them. The plain-header copy constructor below leaves both stations
            // null, which omits those lines.
            _stationFromWagonsSupply = new StationLight();
            _stationToBack = new StationLight();
        }
        /// <summary>
        /// Заголовок маршрута
        /// </summary>
        public RouteHeaderConsLight(RouteHeaderLight header) 
            : base(header)
        {
        }
        public RouteHeaderConsLight(RouteHeaderConsLight header) 
            : base(header)
        {
            // Like the base copy, this shares the custom station objects rather than cloning them.
            _stationFromWagonsSupply = header.StationFromWagonsSupply;
            _stationToBack = header.StationToBack;
        }

        /// <summary>
        /// Пользовательская станция подачи вагонов на погрузку
        /// </summary>
        public StationLight StationFromWagonsSupply
        {
            get { return _stationFromWagonsSupply; }
            set { _stationFromWagonsSupply = value; }
        }

        /// <summary>
        /// Пользовательская станция подачи возвратных вагонов
        /// </summary>
        public StationLight StationToBack
        {
            get { return _stationToBack; }
            set { _stationToBack = value; }
        }
        /// <summary>
        /// Получить код маршрута из списка станций
        /// </summary>
        /// <returns></returns>
        public override string GetStationList()
        {
            // Wraps the base list with the supply station id first and the return station id last,
            // each left out when null. For example, supply 50 around a base of "100\r\n300\r\n"
            // with no return station gives "50\r\n100\r\n300\r\n".
            return string.Format("{0}{1}{2}", _stationFromWagonsSupply != null ? string.Format("{0}\r\n", _stationFromWagonsSupply.Id) : string.Empty, base.GetStationList(), _stationToBack != null ? string.Format("{0}\r\n", _stationToBack.Id) : string.Empty);
        }

        /// <summary>
        /// Hashes the same string that Equals compares, so equal headers hash alike. A header used
        /// as a dictionary key must keep its stations unchanged after insertion, or its hash moves.
        /// </summary>
        public override int GetHashCode()
        {
            return GetStationList().GetHashCode();
        }
        
        /// <summary>
        /// Only the station ids, in order, are compared; countries, formation type and railway ids
        /// are ignored. A plain RouteHeaderLight fails the cast and is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var e2 = obj as RouteHeaderConsLight;
            return e2 != null && GetStationList() == e2.GetStationList();
        }
    }



    /// <summary>
    /// Маршрут следования
    /// </summary>
    internal class RouteLight
    {
        #region private fields
        /// <summary>
        /// Null after the parameterless constructor; ToString then returns an empty string.
        /// </summary>
        private RouteHeaderLight _header;

        private int _routeLength;

        private int _routeTariffLength;

        private List<RouteTraceLight> _routeTrace = new List<RouteTraceLight>();

        private List<RouteSegmentLight> _rwAdminsSegments = new List<RouteSegmentLight>();
        #endregion



        /// <summary>
        /// Walks the trace and, at each change of railway id between neighbouring stations, adds
        /// the last station before the change and the first after it. For example, railway ids 20,
        /// 20, 21, 21, 22 at stations A, B, C, D, E give [B, C, D, E]. Index 0 always matches the
        /// starting id, so i - 1 never reaches -1.
        /// </summary>
        public static List<StationLight> GetBorderCrossings(RouteLight route)
        {
            List<StationLight> result = new List<StationLight>(30);
            if (route != null && route.RouteTrace.Count > 0)
            {
                int rwAdminId = route.RouteTrace[0].Station.RwAdminId;
                List<RouteTraceLight> routeTraces = route.RouteTrace;
                for (int i = 0; i < routeTraces.Count; i++)
                {
                    if (rwAdminId != routeTraces[i].Station.RwAdminId)
                    {
                        result.Add(routeTraces[i - 1].Station);
                        result.Add(routeTraces[i].Station);
                        rwAdminId = routeTraces[i].Station.RwAdminId;
                    }
                }
            }
            return result;
        }
        public RouteLight()
        { }
        /// <summary>
        /// Создание заголовка маршрута
        /// </summary>
        /// <param name="header"></param>
        public RouteLight(RouteHeaderLight header)
        {
            // Stores a copy of the header, so later edits to the merged header do not reach the
            // source leg's own header object.
            _header = new RouteHeaderLight(header);
        }
        /// <summary>
        /// Заголовок маршрута
        /// </summary>
        public RouteHeaderLight Header
        {
            get { return _header; }
            set { _header = value; }
        }
        /// <summary>
        /// Длина маршрута
        /// </summary>
        public int RouteLength
        {
            get { return _routeLength; }
            set { _routeLength = value; }
        }
        /// <summary>
        /// Длина маршрута, которая будет применена для тарифа. пример: Новополье-кривой рог: из РФ в РБ (38-37) 0, т.е. ставка РФ до границы, а не до КР
        /// </summary>
        public int RouteTariffLength
        {
            get { return _routeTariffLength; }
            set { _routeTariffLength = value; }
        }


        /// <summary>
        /// Трассировка маршрута
        /// </summary>
        public List<RouteTraceLight> RouteTrace
        {
            get { return _routeTrace; }
            set { _routeTrace = value; }
        }

        /// <summary>
        /// Протяженность каждой железной дороги в маршруте.
        /// </summary>
        public List<RouteSegmentLight> RwAdminsSegments
        {
            get { return _rwAdminsSegments; }
            set { _rwAdminsSegments = value; }
        }

        public bool IsCalculated()
        {
            // Either length being nonzero is enough. A leg whose lengths are genuinely both zero
            // is therefore indistinguishable from one that was never calculated.
            return _routeLength != 0 || _routeTariffLength != 0;
        }

        public override string ToString()
        {
            return _header == null ? string.Empty : _header.ToString();
        }
    }

    /// <summary>
    /// Элемент трассировки маршрута
    /// </summary>
    internal class RouteTraceLight
    {
        #region private fields
        private StationLight _station;
        /// <summary>
        /// Combine treats this as a cumulative distance from the start of the trace, not as the
        /// distance from the previous station.
        /// </summary>
        private int _distance;
        #endregion

        /// <summary>
        /// Appends copies of the added entries, sharing the station objects but not the distances,
        /// so the added list itself is never changed. If total ends at the station where added
        /// begins, the copies are shifted by the difference and the duplicate first entry is
        /// dropped. For example, total ending at station 500 with distance 120, plus added 500@0
        /// and 600@80, appends 600@200.
        /// </summary>
        public static int Combine(List<RouteTraceLight> total, List<RouteTraceLight> added)
        {
            if (added.Count > 0)
            {
                List<RouteTraceLight> unitAdded = added.Select(p => new RouteTraceLight() { Station = p.Station, Distance = p.Distance }).ToList();
                if (total.Count > 0 && total[total.Count - 1].Station.Id == unitAdded[0].Station.Id)
                {
                    int distOffset = total[total.Count - 1].Distance - unitAdded[0].Distance;
                    unitAdded.ForEach(p => p.Distance += distOffset);
                    // Without a shared junction station, the added distances are appended
                    // unshifted.
                    unitAdded.RemoveAt(0);
                }
                total.AddRange(unitAdded);
            }
            // Returns the last cumulative distance, or 0 when both lists are empty.
            return total.Count > 0 ? total[total.Count - 1].Distance : 0;
        }

        public RouteTraceLight()
        {
            // Starts with an empty station object so that reads of Station.Id do not hit null.
            _station = new StationLight();
        }
        /// <summary>
        /// Станция
        /// </summary>
        public StationLight Station
        {
            get { return _station; }
            set { _station = value; }
        }
        /// <summary>
        /// Дистанция до станции
        /// </summary>
        public int Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} \t{1}", _distance, _station.ToString());
        }
    }
}

/*
 * A route request for a whole consignment. It adds a wagon-supply station before StationFrom and a
 * return station after StationTo. GetRouteHeader cuts this into a plain RouteHeader for one leg,
 * returning null when that leg would be missing or start and end on the same station.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class RouteHeaderCons : RouteHeader
    {
        private Station _stationFromWagonsSupply;
        [DataMember]
        public Station StationFromWagonsSupply
        {
            get { return _stationFromWagonsSupply; }
            set { _stationFromWagonsSupply = value; }
        }

        private Station _stationToBack;
        [DataMember]
        public Station StationToBack
        {
            get { return _stationToBack; }
            set { _stationToBack = value; }
        }

        /// <summary>
        /// Builds a new header and never changes this one. Stations are compared by Id, so two
        /// distinct Station objects with the same code count as equal. Any reason not handled below
        /// returns null.
        /// </summary>
        public RouteHeader GetRouteHeader(ReasonCalculationEnum reason)
        {
            RouteHeader routeHeader = null;

            switch (reason)
            {
                // Runs from the supply station to StationFrom, with both countries set to
                // CountrySource. Example: supply station Id 100 and StationFrom Id 200 gives a
                // header from 100 to 200, while both at 100 gives null.
                case ReasonCalculationEnum.WagonsSupply:
                    if (_stationFromWagonsSupply != null && StationFrom != null && _stationFromWagonsSupply.Id != StationFrom.Id)
                    {
                        routeHeader = new RouteHeader()
                        {
                            StationFrom = _stationFromWagonsSupply,
                            StationTo = StationFrom,
                            CountrySource = CountrySource,
                            CountryTarget = CountrySource,
                            TypeFormation = TypeFormation,
                        };
                    }
                    break;
                // Copies the start, the end and both countries unchanged. It is the only leg that
                // takes over ViaStations.
                case ReasonCalculationEnum.DirectRoute:
                    if (StationFrom != null && StationTo != null && StationTo.Id != StationFrom.Id)
                    {
                        routeHeader = new RouteHeader()
                        {
                            StationFrom = StationFrom,
                            StationTo = StationTo,
                            CountrySource = CountrySource,
                            CountryTarget = CountryTarget,
                            TypeFormation = TypeFormation,
                        };
                        // Copies the Station references into the new header's list, which its
                        // initializer made empty.
                        if (ViaStations != null)
                            routeHeader.ViaStations.AddRange(ViaStations);
                    }
                    break;
                // Runs from StationTo to StationToBack with the countries swapped, so the leg
                // starts in CountryTarget and ends in CountrySource.
                case ReasonCalculationEnum.BackRoute:
                    if (_stationToBack != null && StationTo != null && _stationToBack.Id != StationTo.Id)
                    {
                        routeHeader = new RouteHeader()
                        {
                            StationFrom = StationTo,
                            StationTo = _stationToBack,
                            CountrySource = CountryTarget,
                            CountryTarget = CountrySource,
                            TypeFormation = TypeFormation,
                        };
                    }
                    break;
            }

            return routeHeader;
        }
    }
}

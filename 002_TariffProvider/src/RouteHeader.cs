/*
 * The request for a route: formation plan, source and target countries, start and end stations,
 * and optional intermediate stations. RouteHeaderCons extends it with supply and return stations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    [KnownType(typeof(RouteHeaderCons))]
    public class RouteHeader
    {
        private FormationPlanEnum _typeFormation;
        [DataMember]
        public FormationPlanEnum TypeFormation
        {
            get { return _typeFormation; }
            set { _typeFormation = value; }
        }

        private Country _countrySource;
        [DataMember]
        public Country CountrySource
        {
            get { return _countrySource; }
            set { _countrySource = value; }
        }

        private Country _countryTarget;
        [DataMember]
        public Country CountryTarget
        {
            get { return _countryTarget; }
            set { _countryTarget = value; }
        }

        private Station _stationFrom;
        [DataMember]
        public Station StationFrom
        {
            get { return _stationFrom; }
            set { _stationFrom = value; }
        }

        private Station _stationTo;
        [DataMember]
        public Station StationTo
        {
            get { return _stationTo; }
            set { _stationTo = value; }
        }

        /// <summary>
        /// Starts as an empty list. RouteHeaderCons.GetRouteHeader relies on this when it calls
        /// AddRange on a newly built header.
        /// </summary>
        private List<Station> _viaStations = new List<Station>();
        [DataMember]
        public List<Station> ViaStations
        {
            get { return _viaStations; }
            set { _viaStations = value; }
        }
    }
}

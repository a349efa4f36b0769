/*
 * One entry of a route's trace: a station and an integer distance. Route.IsCalculated treats any
 * entry as proof that the route was calculated.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class RouteTrace
    {
        private Station _station;
        [DataMember]
        public Station Station
        {
            get { return _station; }
            set { _station = value; }
        }

        private int _distance;
        [DataMember]
        public int Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }
    }
}

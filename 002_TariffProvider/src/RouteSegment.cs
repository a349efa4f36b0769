/*
 * One stretch of a calculated route between two stations, stored in Route.RwAdminsSegments. It
 * carries the physical and tariff lengths, a posts type and a transportation kind.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class RouteSegment
    {
        private Station _firstStation;
        [DataMember]
        public Station FirstStation
        {
            get { return _firstStation; }
            set { _firstStation = value; }
        }

        private Station _lastStation;
        [DataMember]
        public Station LastStation
        {
            get { return _lastStation; }
            set { _lastStation = value; }
        }

        /// <summary>
        /// RealLength and TariffLength are separate fields, in the same way Route keeps RouteLength
        /// apart from RouteTariffLength.
        /// </summary>
        private int _realLength;
        [DataMember]
        public int RealLength
        {
            get { return _realLength; }
            set { _realLength = value; }
        }

        private int _tariffLength;
        [DataMember]
        public int TariffLength
        {
            get { return _tariffLength; }
            set { _tariffLength = value; }
        }

        private PostsTypeEnum _postsType;
        [DataMember]
        public PostsTypeEnum PostsType
        {
            get { return _postsType; }
            set { _postsType = value; }
        }

        private TransportationKindEnum _transportationKind;
        [DataMember]
        public TransportationKindEnum TransportationKind
        {
            get { return _transportationKind; }
            set { _transportationKind = value; }
        }
    }
}

/*
 * Data contract carrying integer Sender, Recipient and Forwarder values plus two float settings,
 * UserRatePaymentUseWagon and UserCoeffEmptyWagonMileage. Each property is a plain get/set over
 * its own backing field with no validation. Zero is both the default and an accepted value, and
 * negative or out-of-range numbers pass through unchanged.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class ConsSpecialRateSharp
    {
        private int _sender;
        [DataMember]
        public int Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        private int _recipient;
        [DataMember]
        public int Recipient
        {
            get { return _recipient; }
            set { _recipient = value; }
        }

        private int _forwarder;
        [DataMember]
        public int Forwarder
        {
            get { return _forwarder; }
            set { _forwarder = value; }
        }

        private float _userRatePaymentUseWagon;
        [DataMember]
        public float UserRatePaymentUseWagon
        {
            get
            {
                return _userRatePaymentUseWagon;
            }
            set
            {
                _userRatePaymentUseWagon = value;
            }
        }

        private float _userCoeffEmptyWagonMileage;
        [DataMember]
        public float UserCoeffEmptyWagonMileage
        {
            get
            {
                return _userCoeffEmptyWagonMileage;
            }
            set
            {
                _userCoeffEmptyWagonMileage = value;
            }
        }
    }
}

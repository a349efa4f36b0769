/*
 * Immutable data contract that reports whether the ticket manager is ready and, if not, the
 * reason.
 */
using System.Runtime.Serialization;

namespace PrivaFen
{
    [DataContract]
    public class ProductManagerState
    {
        private bool _isOk;
        private string _errorMessage;

        [DataMember]
        public bool IsOk
        {
            get { return _isOk; }
            private set { _isOk = value; }
        }

        [DataMember]
        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set { _errorMessage = value; }
        }

        /// <summary>
        /// Only this constructor sets both values; the private setters still let the data contract
        /// serializer fill them when deserializing.
        /// </summary>
        public ProductManagerState(bool isOk, string errorMessage)
        {
            _isOk = isOk;
            _errorMessage = errorMessage;
        }
    }
}

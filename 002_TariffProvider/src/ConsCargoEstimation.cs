/*
 * Holds a declared cargo value with its currency id, and a Country type that carries only a code.
 * Both are serializable data carriers.
 */
using System.Runtime.Serialization;

namespace LordaLia.Tariff.TariffProviderContracts
{
    [DataContract]
    public class ConsCargoEstimation
    {
        private int _currencyId;
        [DataMember]
        public int CurrencyId
        {
            get { return _currencyId; }
            set { _currencyId = value; }
        }

        private int _value;
        [DataMember]
        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Returns true when either the value or the currency is zero. Value 1000 with CurrencyId 0
        /// counts as empty. Negative values are not treated as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return _value == 0 || _currencyId == 0;
        }
    }

    /// <summary>
    /// Страна
    /// </summary>
    [DataContract]
    public class Country
    {
        private int _code;
        [DataMember]
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}

/*
 * Holds a declared cargo value together with its currency id and that currency's abbreviation, and
 * renders it as display text.
 */
using System.Collections.Generic;

namespace FenviTo
{
    class ConsCargoEstimationLight
    {
        KeyValuePair<string, int> _currencyId = new KeyValuePair<string, int>(string.Empty, 0);

        string _abbreviation = string.Empty;

        int _value;

        public KeyValuePair<string, int> CurrencyId
        {
            get { return _currencyId; }
            set { _currencyId = value; }
        }

        public string Abbreviation
        {
            get { return _abbreviation; }
            set { _abbreviation = value; }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// The estimation is empty when either the amount or the currency id is 0, and ToString
        /// then shows the not-declared label. Otherwise 1500 with abbreviation USD gives "1500
        /// USD".
        /// </summary>
        public bool IsEmpty()
        {
            return _value == 0 || _currencyId.Value == 0;
        }

        public override string ToString()
        {
            if (!IsEmpty())
                return string.Format("{0} {1}", _value.ToString(), _abbreviation);
            return "Не заявлена";
        }
    }
}

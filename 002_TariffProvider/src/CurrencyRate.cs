/*
 * Serializable record of one exchange rate. It holds a country, date, source and target currency
 * ids, the two amounts that express the rate, a source id and a URL. No conversion is computed
 * here; the class only carries these values.
 */
namespace LordaLia.Tariff.TariffProviderContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CurrencyRate
    {
        private int _country;
        [DataMember]
        public int Country
        {
            get { return _country; }
            set { _country = value; }
        }

        private DateTime _date;
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        private int _currencyFrom;
        [DataMember]
        public int CurrencyFrom
        {
            get { return _currencyFrom; }
            set { _currencyFrom = value; }
        }

        private int _currencyTo;
        [DataMember]
        public int CurrencyTo
        {
            get { return _currencyTo; }
            set { _currencyTo = value; }
        }

        /// <summary>
        /// The rate is kept as two decimal amounts rather than one ratio. No division happens in
        /// this class, so a zero amount raises no error here.
        /// </summary>
        private decimal _valueFrom;
        [DataMember]
        public decimal ValueFrom
        {
            get { return _valueFrom; }
            set { _valueFrom = value; }
        }

        private decimal _valueTo;
        [DataMember]
        public decimal ValueTo
        {
            get { return _valueTo; }
            set { _valueTo = value; }
        }

        private int _source;
        [DataMember]
        public int Source
        {
            get { return _source; }
            set { _source = value; }
        }

        private string _url;
        [DataMember]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}

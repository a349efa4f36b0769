using System.Collections.Generic;

namespace TMCalcExtended
{
    /// <summary>
    /// Класс заявленной стоимости груза
    /// </summary>
    internal class ConsCargoEstimationLight
    {
        /// <summary>
        /// Валюта(код-наименование)
        /// </summary>
        private KeyValuePair<string, int> _currencyId = new KeyValuePair<string, int>(string.Empty, 0);
        /// <summary>
        /// Валюта (аббревиатура)
        /// </summary>
        private string _abbreviation = string.Empty;
        /// <summary>
        /// Потребительская стоимость 
        /// </summary>
        private int _value = 0;


        /// <summary>
        /// Валюта(код-наименование)
        /// </summary>
        public KeyValuePair<string, int> CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
            }
        }
        /// <summary>
        /// Валюта (аббревиатура)
        /// </summary>
        public string Abbreviation
        {
            get { return _abbreviation; }
            set
            {
                _abbreviation = value;
            }
        }
        /// <summary>
        /// Потребительская стоимость 
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                _value = value;
            }
        }


        /// <summary>
        /// Заявленная стоимость перевозимого груза отсутствует, либо пуста.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Either a zero value or a zero currency code makes the estimation empty. A negative
            // value with a currency counts as declared.
            return _value == 0 || _currencyId.Value == 0;
        }

        public override string ToString()
        {
            if (!IsEmpty())
                return string.Format("{0} {1}", _value.ToString(), _abbreviation);
            return  "Не заявлена";
        }
    }
}

using System;

namespace FenviTo
{
    /// <summary>
    /// Класс описывает стоимость и валюту суммы.
    /// </summary>
    public class CostValueSharp
    {
        // Код валюты
        private Int32 _currencyCode;

        // Код страны формирования суммы
        private Int32 _costCountryCode;

        // Сумма
        private Decimal _cost;

        // Размер НДС
        private Decimal _vat;

        // Сумма с НДС
        private Decimal _costVat;

        // Округление
        private Int32 _round = -1;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CostValueSharp()
        {
        }

        /// <summary>
        /// Конструктор копирования.
        /// </summary>
        /// <param name="cost">Копируемая сумма.</param>
        public CostValueSharp(CostValueSharp cost)
        {
            // The source must not be null. An empty source (currency code 0) is not copied, so the
            // copy keeps the defaults: rounding -1 and all sums zero.
            if (!cost.IsEmpty())
            {
                _currencyCode   = cost.CurrencyCode;
                _costCountryCode = cost.CostCountryCode;
                _round          = cost.Round;
                _cost           = cost.Cost;
                _vat            = cost.Vat;
                _costVat        = cost.CostVat;
            }
        }

        /// <summary>
        /// конструктор по иницилизирующим значениям.
        /// </summary>
        /// <param name="currencyId">Идентификатор валюты.</param>
        /// <param name="costCountryId">Идентификатор страны формирвания суммы.</param>
        /// <param name="round">Округление.</param>
        /// <param name="cost">Сумма.</param>
        /// <param name="vat">Размер НДС.</param>
        /// <param name="costVat">Сумма с НДС.</param>
        public CostValueSharp(Int32 currencyId, Int32 costCountryId, Int32 round, Decimal cost, Decimal vat, Decimal costVat)
        {
            // A currency id of zero or below leaves every field at its default, so the given sums
            // are dropped and the result is empty.
            if (currencyId > 0)
            {
                this.CurrencyCode   = currencyId;
                // Assigning the field directly has the same effect as the setter, which only
                // stores the value.
                this._costCountryCode = costCountryId;
                this.Round          = round;
                this.Cost           = cost;
                this.Vat            = vat;
                this.CostVat        = costVat;
            }
        }

        /// <summary>
        /// Код валюты.
        /// </summary>
        public Int32 CurrencyCode
        {
            get
            {
                return _currencyCode;
            }
            
            internal set
            {
                _currencyCode = value;
            }
        }

        /// <summary>
        /// Код страны формирвания суммы.
        /// </summary>
        public Int32 CostCountryCode
        {
            get
            {
                return _costCountryCode;
            }
            
            internal set
            {
                _costCountryCode = value;
            }
        }

        /// <summary>
        /// Округление.
        /// </summary>
        public Int32 Round
        {
            // -1 is the default when no rounding has been set.
            get
            {
                return _round;
            }
            
            internal set
            {
                _round = value;
            }
        }

        /// <summary>
        /// Сумма.
        /// </summary>
        public Decimal Cost 
        { 
            get
            {
                return _cost;
            }
            
            internal set
            { 
                _cost = value;
            }  
        }

        /// <summary>
        /// Размер НДС.
        /// </summary>
        public Decimal Vat 
        { 
            get
            {
                return _vat;
            }
            
            internal set
            { 
                _vat = value;
            }  
        }

        /// <summary>
        /// Сумма с НДС.
        /// </summary>
        public Decimal CostVat 
        { 
            get
            {
                return _costVat;
            }
            
            internal set
            { 
                _costVat = value;
            }  
        }

        /// <summary>
        /// Пустая ли данная валюта и сумма.
        /// </summary>
        /// <returns>значение, определяющее пустая ли данная валюта и сумма.</returns>
        public Boolean IsEmpty()
        {
            // Only the currency code decides emptiness. A value with currency 5 and cost 0 is not
            // empty, while currency 0 with cost 100 is.
            return _currencyCode == 0;
        }
    }
}

using FenviTo.ServiceTariffProviderProxy;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа для коэффициента.
    /// </summary>
    public class CoeffUnitSharp : CoeffBaseSharp
    {
        /// <summary>
        /// Стоимость до применения коэффициента.
        /// </summary>
        private CostValueSharp _originalValue = new CostValueSharp();

        /// <summary>
        /// Стоимость до применения коэффициента.
        /// </summary>
        public CostValueSharp OriginalValue
        {
            // Starts as an empty cost with currency code 0, so IsEmpty is true until a real value
            // is assigned.
            get
            {
                return _originalValue;
            }
            
            internal set
            {
                _originalValue = value;
            }
        }
    }
}

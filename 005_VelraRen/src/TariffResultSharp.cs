using System;

using FenviTo.ServiceTariffProviderProxy;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа.
    /// </summary>
    public class TariffResultSharp : LogUnitResultSharp
    {
        /// <summary>
        /// Тариф.
        /// </summary>
        private CostValueSharp _tariff = new CostValueSharp();
        /// <summary>
        /// Единицы измерения.
        /// </summary>
        private Tuple<MeasureUnitEnum, MeasureUnitEnum, String> _measure = new Tuple<MeasureUnitEnum, MeasureUnitEnum, String> (MeasureUnitEnum.NONE, MeasureUnitEnum.NONE, String.Empty);
        /// <summary>
        /// Тариф за единицу.
        /// </summary>
        private CostValueSharp _tariffUnit = new CostValueSharp();

        /// <summary>
        /// Тариф.
        /// </summary>
        public CostValueSharp Tariff
        {
            // Tariff and TariffUnit are separate objects, both starting empty with currency code
            // 0.
            get
            {
                return _tariff;
            }

            internal set
            {
                _tariff = value;
            }
        }

        /// <summary>
        /// Единицы измерения.
        /// </summary>
        /// <remarks>Первое число - единица измерения тарифа, второе число - весовая единица измерения для перевода тарифа за тонненкилометр.</remarks>
        public Tuple<MeasureUnitEnum, MeasureUnitEnum, String> Measure
        {
            // Default is NONE, NONE and an empty string; replace the whole tuple to change it.
            get
            {
                return _measure;
            }

            internal set
            {
                _measure = value;
            }
        }

        /// <summary>
        /// Тариф за единицу.
        /// </summary>        
        public CostValueSharp TariffUnit
        {
            get
            {
                return _tariffUnit;
            }

            internal set
            {
                _tariffUnit = value;
            }
        }
    }
}

using System;

using FenviTo.ServiceTariffProviderProxy;

namespace FenviTo
{
    /// <summary>
    /// Описывает базовый результат расчета тарифа для единицы расчета.
    /// </summary>
    public class TariffUnitBasicSharp : LogUnitResultSharp
    {
        /// <summary>
        /// Имя.
        /// </summary>
        private String _name = String.Empty;
        /// <summary>
        /// Единицы измерения тарифа.
        /// </summary>
        private Tuple<MeasureUnitEnum, MeasureUnitEnum, String> _measure = new Tuple<MeasureUnitEnum, MeasureUnitEnum, String>(MeasureUnitEnum.NONE, MeasureUnitEnum.NONE, String.Empty);
        /// <summary>
        /// Базовый тариф за позицию.
        /// </summary>
        private Tuple<Int32, Decimal> _tariffBasic = new Tuple<int, Decimal>(0, Decimal.Zero);
        /// <summary>
        /// Выражение расчета базового тарифа.
        /// </summary>
        private String _formula = String.Empty;

        /// <summary>
        /// Имя.
        /// </summary>
        public String Name
        {
            // Name and Formula start as empty strings, not null.
            get
            {
                return _name;
            }
            
            internal set
            {
                _name = value;
            }
        }
        /// <summary>
        /// Единицы измерения тарифа.
        /// </summary>
        /// <remarks>Первое число - единица измерения тарифа, второе число - весовая единица измерения для перевода тарифа за тоннокилометр.</remarks>
        public Tuple<MeasureUnitEnum, MeasureUnitEnum, String> Measure
        {
            // Default is NONE, NONE and an empty string. Tuples are immutable, so change it by
            // replacing the tuple.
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
        /// Базовый тариф за позицию.
        /// </summary>
        public Tuple<Int32, Decimal> TariffBasic
        {
            // Defaults to 0 and zero. This is a bare pair, not a CostValueSharp, so no currency
            // code travels with it.
            get
            {
                return _tariffBasic;
            }

            internal set
            {
                _tariffBasic = value;
            }
        }
        /// <summary>
        /// Выражение расчета базового тарифа.
        /// </summary>
        public String Formula
        {
            get
            {
                return _formula;
            }
            
            internal set
            {
                _formula = value;
            }
        }

    }
}

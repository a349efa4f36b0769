using System;

using FenviTo.ServiceTariffProviderProxy;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа для коэффициента.
    /// </summary>
    public class CoeffBaseSharp : LogUnitResultSharp
    {
        // Имя коэффициента.
        private String _name = String.Empty;
        // Выражение расчета.
        private String _formula = String.Empty;

        // Код коэф. тарифа, если был применен по схеме.
        private Int32 _codeTariff;

        /// <summary>
        /// Единицы измерения.
        /// </summary>
        private Tuple<MeasureUnitEnum, MeasureUnitEnum, String> _measure =
            new Tuple<MeasureUnitEnum, MeasureUnitEnum, String> (MeasureUnitEnum.NONE, MeasureUnitEnum.NONE, String.Empty);

        /// <summary>
        /// Имя коэффициента.
        /// </summary>
        public String Name
        {
            // Name and Formula start as empty strings, so readers get null only if a null is
            // assigned through the internal setter.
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
        /// Выражение расчета.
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

        /// <summary>
        /// Код коэф. тарифа, если был применен по схеме.
        /// </summary>
        public Int32 CodeTariff
        {
            // Stays zero unless a coefficient tariff code is assigned.
            get
            {
                return _codeTariff;
            }
            
            internal set
            {
                _codeTariff = value;
            }
        }

        /// <summary>
        /// Единицы измерения тарифа коэффициента.
        /// </summary>
        /// <remarks>Первое число - единица измерения тарифа, второе число - весовая единица измерения для перевода тарифа за тоннокилометр.</remarks>
        public Tuple<MeasureUnitEnum, MeasureUnitEnum, String> Measure
        {
            // The default is NONE, NONE and an empty string. Tuples are immutable, so a different
            // unit is set by replacing the whole tuple.
            get
            {
                return _measure;
            }

            internal set
            {
                _measure = value;
            }
        }
    }
}

using System;

using FenviTo.ServiceTariffProviderProxy;

namespace FenviTo
{
    /// <summary>
    /// Описывает результат расчета тарифа для коэффициента.
    /// </summary>
    public class CoeffValueUnitSharp : CoeffBaseSharp
    {
        /// <summary>
        /// Величина надбавки.
        /// </summary>
        private Decimal _coeffValue;
        /// <summary>
        /// Сумма на которую расчитывалась надбавка до расчета.
        /// </summary>
        private Tuple<int, decimal> _sumBefore = new Tuple<int, decimal>(0, Decimal.Zero);
        /// <summary>
        /// Сумма на которую расчитывалась надбавка после расчета.
        /// </summary>
        private Tuple<int, decimal> _sumAfter = new Tuple<int, decimal>(0, Decimal.Zero);
        /// <summary>
        /// Количество знаков округления. -1 отсутствует.
        /// </summary>
        private Int32 _round = -1;
        /// <summary>
        /// Величина надбавки.
        /// </summary>

        public Decimal CoeffValue
        {
            // Decimal keeps the markup value exact, without binary rounding.
            get
            {
                return _coeffValue;
            }
            
            internal set
            {
                _coeffValue = value;
            }
        }
        /// <summary>
        /// Сумма на которую расчитывалась надбавка до расчета.
        /// </summary>
        public Tuple<int, decimal> SumBefore
        {
            // Both sums default to a tuple of 0 and zero. Tuples are immutable, so a new tuple
            // must be assigned to change either sum.
            get
            {
                return _sumBefore;
            }

            internal set
            {
                _sumBefore = value;
            }
        }
        /// <summary>
        /// Сумма на которую расчитывалась надбавка после расчета.
        /// </summary>
        public Tuple<int, decimal> SumAfter
        {
            get
            {
                return _sumAfter;
            }

            internal set
            {
                _sumAfter = value;
            }
        }
        /// <summary>
        /// Количество знаков округления. -1 отсутствует.
        /// </summary>
        public Int32 Round
        {
            // -1 means no rounding digits are set; any other value is a digit count.
            get
            {
                return _round;
            }

            internal set
            {
                _round = value;
            }
        }
    }
}

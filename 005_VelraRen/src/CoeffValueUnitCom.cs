/*
 * Coefficient record extending CoeffBaseCom with a numeric coefficient, before and after sums that
 * each have their own currency code, and a rounding setting. All of these are set only within the
 * assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("2f17ea3c-898b-452b-b590-3a60b1a77de1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CoeffValueUnitCom : CoeffBaseCom, ICoeffValueUnitCom
    {
        public double CoeffValue { get; internal set; }

        public int SumBeforeCurrencyCode { get; internal set; }

        public double SumBeforeValue { get; internal set; }

        public int SumAfterCurrencyCode { get; internal set; }

        public double SumAfterValue { get; internal set; }

        public int Round { get; internal set; }
    }
}

/*
 * Basic tariff unit on the LogUnitResultCom base, carrying a name, two measure codes with text, a
 * currency code and value for the basic tariff, and a formula string. All of these are set only
 * within the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("01df2c68-5c50-4125-821f-a11f7a8dac6e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class TariffUnitBasicCom : LogUnitResultCom, ITariffUnitBasicCom
    {
        public string Name { get; internal set; }

        public int Measure1 { get; internal set; }

        public int Measure2 { get; internal set; }

        public string MeasureText { get; internal set; }

        public int TariffBasicCurrencyCode { get; internal set; }

        public double TariffBasicValue { get; internal set; }

        public string Formula { get; internal set; }
    }
}

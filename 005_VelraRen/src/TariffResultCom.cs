/*
 * Tariff result unit on the LogUnitResultCom base, holding an overall tariff and a per-unit tariff
 * as cost values, plus two measure codes and measure text. TariffUnitResultCom extends it.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("77c30cb6-ff02-42c5-b916-b88946d178ed")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class TariffResultCom : LogUnitResultCom, ITariffResultCom
    {        
        public CostValueCom Tariff { get; internal set; }

        public int Measure1 { get; internal set; }

        public int Measure2 { get; internal set; }

        public string MeasureText { get; internal set; }

        public CostValueCom TariffUnit { get; internal set; }
    }
}

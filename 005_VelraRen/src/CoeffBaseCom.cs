/*
 * COM-visible coefficient record built on LogUnitResultCom. Besides its name, formula, tariff
 * code, two measure codes and measure text, it also carries a comment and child units.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("d0df5266-8b40-41e2-ac1b-65c3cc525321")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CoeffBaseCom : LogUnitResultCom, ICoeffBaseCom
    {
        public string Name { get; internal set; }

        public string Formula { get; internal set; }

        public int CodeTariff { get; internal set; }

        public int Measure1 { get; internal set; }

        public int Measure2 { get; internal set; }

        public string MeasureText { get; internal set; }
    }
}

/*
 * COM-visible money amount made of a currency code, rounding setting, cost, VAT and cost with VAT,
 * each assignable only inside the assembly. The result types use it for their tariffs.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("5c42d7a1-5740-49f2-b6f6-cb8da510164f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CostValueCom : ICostValueCom
    {
        public int CurrencyCode{ get; internal set; }

        public int Round { get; internal set; }

        public double Cost { get; internal set; }

        public double Vat { get; internal set; }

        public double CostVat { get; internal set; }
    }
}

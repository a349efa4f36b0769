/*
 * Tariff result with calculation details added: schema, sub-schema and schema name, wagon and
 * container counts, calculated and cargo wagon weights, the basic tariff's currency and value, and
 * a flag for whether a tariff guide was used. It inherits the tariffs, measures, comment and
 * children of TariffResultCom. Every property can be assigned only inside the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("7ac1fafb-7522-4728-9759-18a0be50c767")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class TariffUnitResultCom : TariffResultCom, ITariffUnitResultCom
    {
        public string Schema { get; internal set; }
        
        public string SubSchema { get; internal set; }
        
        public string SchemName { get; internal set; }
        
        public int WagonCount { get; internal set; }
        
        public int ContainerCount { get; internal set; }
        
        public double WagonCalcWeight { get; internal set; }
        
        public double WagonCargoWeight { get; internal set; }
        
        public int BasicTariffCurrencyCode { get; internal set; }
        
        public double BasicTariffValue { get; internal set; }
        
        public bool IsByTariffGuide { get; internal set; }
    }
}

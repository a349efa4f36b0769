/*
 * COM-visible wrapper holding a single rolling-stock id that COM clients can read and write.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true),
    Guid("2a2b9555-f657-407f-b1f1-3f668b2f7a78"),
    ClassInterface(ClassInterfaceType.None)]
    public class RsTypeCom : IRsTypeCom
    {
        public int RollingStockId
        {
            get; set;
        }

    }
}

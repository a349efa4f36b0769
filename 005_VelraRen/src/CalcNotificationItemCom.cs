/*
 * COM-visible notification item carrying a category number, message code, message text and
 * description. Its properties can be assigned only from inside the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("a7bd19ba-6b96-4813-866e-758386df6868")]
    public class CalcNotificationItemCom : ICalcNotificationItemCom
    {
        public int Category { get; internal set; }

        public string MessageCode { get; internal set; }

        public string MessageText { get; internal set; }

        public string Description { get; internal set; }
    }
}

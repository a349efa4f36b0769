/*
 * COM-visible read-only record of a calculation counter: a success flag, the current count and the
 * maximum count, all set only inside the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("f22e2d3a-9d16-4294-9a88-ca972a0db204")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CalcCountInfoCom : ICalcCountInfoCom
    {
        public bool IsOk { get; internal set; }

        public int CurrentCalcCount { get; internal set; }

        public int MaximumCalcCount { get; internal set; }
    }
}

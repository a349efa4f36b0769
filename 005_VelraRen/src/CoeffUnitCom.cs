/*
 * Coefficient record that adds to CoeffBaseCom an original value expressed as a CostValueCom.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("55a7fee5-7ba0-4f4e-864f-e7c7cbbd0c22")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CoeffUnitCom : CoeffBaseCom, ICoeffUnitCom
    {
        public CostValueCom OriginalValue { get; internal set; }
    }
}

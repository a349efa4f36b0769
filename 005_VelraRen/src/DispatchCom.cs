/*
 * COM-visible dispatch settings holding a type code and a speed. Both start at zero and can be
 * assigned freely.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("a1a3f179-321f-4902-b11d-eb500b1eff0a")]
    public class DispatchCom : IDispatchCom
    {
        
        public int DispatchType { get; set; }

        
        public int Speed { get; set; }

        public DispatchCom()
        {
        }
    }
}

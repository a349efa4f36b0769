/*
 * COM-visible tariff code entry pairing an unsigned code with its name, set only within the
 * assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [Guid("458d674e-32fe-40fe-9e89-c4c59ad91cfb")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CodeTariffCom : ICodeTariffCom
    {
        public uint Code { get; internal set; }

        public string Name { get; internal set; }
    }
}

/*
 * COM-visible container type that takes all its data and cargo accessors unchanged from
 * BoxBaseCom.
 */
using System;
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7727c11b-ec3f-4f05-a880-6e731155a992")]
    public class ContainerCom : BoxBaseCom, IContainerCom
    {
        public ContainerCom() { }
    }
}

/*
 * COM-visible station that holds only its ESR code, which stays 0 until a caller sets it.
 */
using System.Runtime.InteropServices;

namespace FenviTo
{
    [ComVisible(true),
    Guid("66cca3bc-2eb6-49fc-9c87-86825fe0e3f6"),
    ClassInterface(ClassInterfaceType.None)]
    public class StationCom : IStationCom
    {

        public int ESR
        {
            get; set;
        }

    }
}

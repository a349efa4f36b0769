/*
 * Builds the machine fingerprint passed to the software license lookup by reading hardware
 * identifiers through WMI.
 */
using System.Management;
using System.Security.Cryptography;

namespace PrivaFen
{
    internal static class SystemInfo
    {
        /// <summary>
        /// Parts are joined without separators; board "B1", processor "C2" and volume "D3" give
        /// "DeviceIdB1C2D3".
        /// </summary>
        public static string GetSystemInfo()
        {
            return "DeviceId" + GetMotherboardUUID() + GetProcessorId(true) + GetHDDSerialNo(true);
        }

        /// <summary>
        /// Reads only the first baseboard; a null serial gives "Null", and no baseboard gives an
        /// empty string.
        /// </summary>
        private static string GetMotherboardUUID()
        {
            var serial = string.Empty;

            ManagementClass mc = new ManagementClass("Win32_BaseBoard");
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (var mo in moc)
                {
                    serial = (mo["SerialNumber"] == null) ? "Null" : (string)mo["SerialNumber"];
                    break;
                }
            }

            return serial;
        }

        /// <summary>
        /// Same pattern as the volume serials: with firstOnly only the first processor ID is used;
        /// otherwise every ID is followed by "; ".
        /// </summary>
        private static string GetProcessorId(bool firstOnly)
        {
            var descr = string.Empty;
            ManagementClass mc = new ManagementClass("win32_processor");
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (var mo in moc)
                {
                    descr += (mo["processorID"] == null) ? "Null" : (string)mo["processorID"];
                    if (firstOnly) break;
                    descr += "; ";
                }
            }

            return descr;
        }

        /// <summary>
        /// The first volume's serial is used for the fingerprint, so changing which volume WMI
        /// lists first changes the result.
        /// </summary>
        public static string GetHDDSerialNo(bool firstOnly)
        {
            string diskId = "";
            ManagementClass mc = new ManagementClass("Win32_LogicalDisk");
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (var mo in moc)
                {
                    diskId += (mo["VolumeSerialNumber"] == null) ? "Null" : (string)mo["VolumeSerialNumber"];
                    if (firstOnly) break;
                    diskId += "; ";
                }
            }

            return diskId;
        }
    }
}

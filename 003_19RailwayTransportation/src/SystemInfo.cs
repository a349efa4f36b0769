using System;
using System.Collections.Generic;
using System.Text;

using System.Management;


namespace TMCalcExtended
{
    /// <summary>
    /// Класс предоставляет системную информацию
    /// </summary>
    internal class SystemInfo
    {
        /// <summary>
        /// Получение системной информации
        /// </summary>
        /// <returns></returns>
        public string GetSystemInfo()
        {
           // The result is the UUID property of the Win32_ComputerSystemProduct WMI class, as
           // text.
           return GetMotherboardUUID();
       }

        #region Private Methods

        /// <summary>
        /// Получение UUID материнской платы
        /// </summary>
        /// <returns></returns>
        private string GetMotherboardUUID()
        {
            string info = DeviceInformation("Win32_ComputerSystemProduct");
            var dict = MakeDictFromDevInfo(info);
            // This throws KeyNotFoundException when WMI returns no non-null UUID. The value keeps
            // the two spaces written after the colon, because nothing trims it.
            return dict["UUID"];
        }

        /// <summary>
        /// Формирование dictionary из строки с данными с устройства
        /// </summary>
        /// <param name="devInfo">Строка с данными об устройстве</param>
        /// <returns></returns>
        private Dictionary<string, string> MakeDictFromDevInfo(string devInfo)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();

            // The blank lines that separate instances are dropped here.
            string[] deviceInfo = devInfo.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var d in deviceInfo)
            {
                // Splitting into at most two parts keeps any colons inside the value.
                var keyValue = d.Split(new char[] { ':' }, 2);
                // Add throws on a repeated name, so more than one returned instance makes the
                // whole call fail. A whitespace-only value is stored as "".
                res.Add(keyValue[0], string.IsNullOrWhiteSpace(keyValue[1]) ? "" : keyValue[1]);
            }

            return res;
        }

        /// <summary>
        /// Получить информацию об устройстве
        /// </summary>
        /// <param name="stringIn"></param>
        /// <returns></returns>
        private string DeviceInformation(string stringIn)
        {
            StringBuilder output = new StringBuilder(String.Empty);

            // Получить список запрашиваемых устройств
            ManagementClass mc = new ManagementClass(stringIn);
            ManagementObjectCollection moc = mc.GetInstances();
            PropertyDataCollection props = mc.Properties;

            foreach (ManagementObject mo in moc)
            {
                foreach (PropertyData p in props)
                {
                    try
                    {
                        // Properties with null values are left out of the text entirely, so they
                        // are absent from the dictionary rather than present and empty.
                        if (mo.Properties[p.Name].Value != null)
                            output.AppendLine(p.Name + ":  " + mo.Properties[p.Name].Value.ToString());
                    }
                    catch
                    {
                        // Retain blank values
                    }
                }
                output.AppendLine();
            }

            return output.ToString();
        }      

        #endregion Private Methods
    }
}

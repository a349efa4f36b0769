// Stand-in for Windows' WMI (System.Management), which Mono does not implement.
// Answers the classes the code queries from this machine's own sources, null where one is missing:
// Win32_BaseBoard.SerialNumber (/sys/class/dmi/id/board_serial), win32_processor.processorID (Serial of /proc/cpuinfo),
// Win32_LogicalDisk.VolumeSerialNumber (/dev/disk/by-uuid), Win32_ComputerSystemProduct.UUID (dmi product_uuid, else /etc/machine-id).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class PropertyData
    {
        public PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> _items;

        internal PropertyDataCollection(IEnumerable<PropertyData> items)
        {
            _items = items.ToList();
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                var p = _items.FirstOrDefault(x => string.Equals(x.Name, propertyName, StringComparison.OrdinalIgnoreCase));
                if (p == null)
                    throw new ManagementException("Not found");
                return p;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        internal ManagementBaseObject(PropertyDataCollection properties)
        {
            Properties = properties;
        }

        public PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas the real ManagementBaseObject releases its
        /// underlying WMI object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(PropertyDataCollection properties) : base(properties)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            _items = items;
        }

        public int Count { get { return _items.Count; } }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return _items.Cast<ManagementBaseObject>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas the real collection releases its WMI
        /// enumerator.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string _path;

        /// <summary>
        /// This stub reads the first instance's values and throws for an unknown class already in
        /// the constructor, unlike System.Management, where ManagementClass binds to WMI only when
        /// first used and holds the class definition rather than an instance's values.
        /// </summary>
        public ManagementClass(string path) : base(new PropertyDataCollection(Instances(path).FirstOrDefault() ?? new PropertyData[0]))
        {
            _path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Instances(_path).Select(x => new ManagementObject(new PropertyDataCollection(x))).ToList());
        }

        // one property list per instance of the WMI class
        private static IEnumerable<PropertyData[]> Instances(string path)
        {
            switch (path.ToLowerInvariant())
            {
                case "win32_baseboard":
                    return new[] { new[] { new PropertyData("SerialNumber", ReadLine("/sys/class/dmi/id/board_serial")) } };
                case "win32_processor":
                    return new[] { new[] { new PropertyData("ProcessorId", CpuInfo("Serial")) } };
                case "win32_computersystemproduct":
                    return new[] { new[] { new PropertyData("UUID", ReadLine("/sys/class/dmi/id/product_uuid") ?? ReadLine("/etc/machine-id")) } };
                case "win32_logicaldisk":
                    return Directory.Exists("/dev/disk/by-uuid")
                        ? Directory.GetFileSystemEntries("/dev/disk/by-uuid").Select(x => new[] { new PropertyData("VolumeSerialNumber", Path.GetFileName(x)) }).ToList()
                        : new List<PropertyData[]>();
                default:
                    throw new ManagementException("Invalid class " + path);
            }
        }

        private static string ReadLine(string file)
        {
            try
            {
                string s = File.ReadAllText(file).Trim();
                return s.Length > 0 ? s : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string CpuInfo(string key)
        {
            string info = ReadLine("/proc/cpuinfo");
            if (info == null)
                return null;
            return info.Split('\n').Select(l => l.Split(new[] { ':' }, 2))
                .Where(kv => kv.Length == 2 && kv[0].Trim() == key).Select(kv => kv[1].Trim()).FirstOrDefault();
        }
    }
}

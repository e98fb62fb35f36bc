// Stand-in for System.Management (WMI), whose Mono build throws NotImplementedException. It
// answers WQL queries of the form "SELECT <properties> FROM <class>" for the one class that the
// launcher asks about, Win32_ComputerSystem, whose TotalPhysicalMemory (bytes) it reads from
// /proc/meminfo.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management {
    /// <summary>
    /// Runs a WQL SELECT query.
    /// </summary>
    public class ManagementObjectSearcher : IDisposable {
        private static Regex selectRegex =
            new Regex(@"^\s*SELECT\s+(?<props>.+?)\s+FROM\s+(?<class>\w+)\s*$", RegexOptions.IgnoreCase);

        private string query;

        public ManagementObjectSearcher(string queryString) {
            query = queryString;
        }

        /// <summary>
        /// Nothing to release: the stand-in holds no WMI connection.
        /// </summary>
        public void Dispose() {
        }

        /// <summary>
        /// Returns the instances of the queried class, each with the selected properties.
        /// </summary>
        public ManagementObjectCollection Get() {
            Match m = selectRegex.Match(query);
            if (!m.Success) {
                throw new ManagementException("Invalid query: " + query);
            }
            ArrayList objects = new ArrayList();
            if (String.Compare(m.Groups["class"].Value, "Win32_ComputerSystem", true, CultureInfo.InvariantCulture) == 0) {
                ManagementObject system = new ManagementObject();
                system.Add("TotalPhysicalMemory", TotalPhysicalMemory());
                objects.Add(system.Select(m.Groups["props"].Value));
            }
            return new ManagementObjectCollection(objects);
        }

        /// <summary>
        /// Installed memory in bytes, from the MemTotal line (in kB) of /proc/meminfo.
        /// </summary>
        private static ulong TotalPhysicalMemory() {
            foreach (string line in File.ReadAllLines("/proc/meminfo")) {
                if (line.StartsWith("MemTotal:")) {
                    string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return UInt64.Parse(fields[1], CultureInfo.InvariantCulture) * 1024;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// The instances a query returned.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable {
        private ArrayList objects;

        internal ManagementObjectCollection(ArrayList objects) {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator() {
            return objects.GetEnumerator();
        }

        public void Dispose() {
        }
    }

    /// <summary>
    /// One instance of a management class.
    /// </summary>
    public class ManagementObject : IDisposable {
        private PropertyDataCollection properties = new PropertyDataCollection();

        public PropertyDataCollection Properties {
            get { return properties; }
        }

        public void Dispose() {
        }

        internal void Add(string name, object value) {
            properties.Add(new PropertyData(name, value));
        }

        /// <summary>
        /// A copy holding only the named properties.
        /// </summary>
        internal ManagementObject Select(string propertyList) {
            ManagementObject result = new ManagementObject();
            foreach (string name in propertyList.Split(',')) {
                PropertyData data = properties[name.Trim()];
                if (data == null) {
                    throw new ManagementException("Invalid property: " + name.Trim());
                }
                result.properties.Add(data);
            }
            return result;
        }
    }

    /// <summary>
    /// The properties of an instance.
    /// </summary>
    public class PropertyDataCollection : IEnumerable {
        private ArrayList properties = new ArrayList();

        public PropertyData this[string propertyName] {
            get {
                foreach (PropertyData data in properties) {
                    if (String.Compare(data.Name, propertyName, true, CultureInfo.InvariantCulture) == 0) {
                        return data;
                    }
                }
                return null;
            }
        }

        internal void Add(PropertyData data) {
            properties.Add(data);
        }

        public IEnumerator GetEnumerator() {
            return properties.GetEnumerator();
        }
    }

    /// <summary>
    /// A property's name and value.
    /// </summary>
    public class PropertyData {
        private string name;
        private object value;

        internal PropertyData(string name, object value) {
            this.name = name;
            this.value = value;
        }

        public string Name {
            get { return name; }
        }

        public object Value {
            get { return value; }
        }
    }

    /// <summary>
    /// A query the stand-in cannot answer.
    /// </summary>
    public class ManagementException : SystemException {
        public ManagementException(string message) : base(message) {
        }
    }
}

/*
 * Reports installed physical memory by querying the WMI Win32_ComputerSystem class and converting
 * its byte count to kilobytes.
 */
using System;
using System.Management;
using System.Globalization;

namespace dalvitia.elaunch.utils
{
    /** Operating system information. */
    public sealed class SystemInfo
    {
#region Methods

        /**
         * Private constructor to prevent instantiation.
         */
        private SystemInfo()
        {}

#endregion

#region Properties

        /** Returns the total amount of installed RAM in kilobytes. */
        public static long TotalPhysicalMemory
        {
            get {
                // Stays 0 if the query returns no objects or no TotalPhysicalMemory property.
                long mem = 0;

                using (ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem"))
                using (ManagementObjectCollection results = searcher.Get()) {
                    foreach (ManagementObject info in results) {
                        foreach (PropertyData data in info.Properties) {
                            if (data.Name == "TotalPhysicalMemory") {
                                // Integer division by 1024 truncates, so 8589934592 bytes becomes
                                // 8388608 KB; values from several returned objects are summed.
                                mem += Convert.ToInt64(data.Value, CultureInfo.InvariantCulture) / 1024;
                            }
                        }
                        info.Dispose();
                    }
                }

                return mem;
            }
        }

#endregion
    }
}

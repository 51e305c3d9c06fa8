/*
 * Queries WMI for the disk drives and returns a serial number, falling back to the caller's string
 * when none is found or the query fails.
 */
using System;
using System.Management;


namespace SelteRix
{
    public class HardDrive
    {
        public static string serie(string str)
        {
            try
            {
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_DiskDrive");
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = searcher.Get().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ManagementObject queryObj = (ManagementObject)enumerator.Current;
                        if (queryObj["SerialNumber"] == null) continue;
                        // Each drive with a serial overwrites str, so with two disks the one
                        // enumerated last wins, and drives reporting null are skipped.
                        str = queryObj["SerialNumber"].ToString().Trim();
                    }
                }

            }
            catch (ManagementException)
            {
            }

            return str;
        }
    }
}

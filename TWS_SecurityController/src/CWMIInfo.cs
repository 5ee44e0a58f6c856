/*
 * Builds a 16-character machine identifier from the Windows operating system serial number. The
 * serial number is queried once through WMI, encrypted by the dongle manager, uppercased, cut to
 * 16 characters and cached for later calls.
 */
using System;
using System.Management;
using TWS_Logger;

namespace TWS_SecurityController
{
    /// <summary>
    /// CWMIInfo
    /// </summary>
    public class CWMIInfo
    {
        /// <summary>
        ///  Constructor
        /// </summary>
        public CWMIInfo()
        {
        }

        private static string info = "TWS_Telvirex";
        private static string serialNumber = null;

        public static string GetSerialInfo()
        {

            if (serialNumber == null)
            {
                ManagementObjectSearcher searcher2 = new ManagementObjectSearcher("Select SerialNumber From Win32_OperatingSystem");

                foreach (ManagementObject obj in searcher2.Get())
                {
                    foreach (PropertyData data in obj.Properties)
                    {
                        // The query selects only SerialNumber, so this is that value.
                        serialNumber = data.Value.ToString();
                    }
                }

                // Requires the encrypted text to be at least 16 characters long.
                serialNumber = CDongleManager.TWS_EncryptString(serialNumber).ToUpper().Substring(0, 16);

            }
            return serialNumber;
        }
    }
}

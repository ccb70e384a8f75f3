/*
 * Finds the COM port names of attached USB serial devices that have a given vendor and product ID.
 * It enumerates Plug and Play entities through WMI and keeps those in the Ports device class whose
 * PnP device ID contains the matching VID and PID. For each match it reads PortName from the
 * device's Device Parameters registry key. Devices whose registry lookup fails are left out, so
 * the list can be empty or hold several names.
 */
using System;
using System.Management;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Microsoft.Win32;

namespace IxviDor.Products.Base.Models.Device
{
    public class DiscoverPortname
    {
        /// <summary>
        /// Four-hex-digit IDs as they appear after VID_ and PID_ in a PnP device ID; callers pass
        /// them to GetAll.
        /// </summary>
        public const string VENDOR_ID = "303A";
        public const string ESIGN_PRODUCT_ID = "80F3";
        public const string MC55_TOUCH_PRO_PRODUCT_ID = "8219";

        public static List<string> GetAll(string vendorId, string productId)
        {
            const string CLASS_GUID_PORT = "{4D36E978-E325-11CE-BFC1-08002BE10318}";

            List<string> availablePortNames = new List<string>();

            // Create a ManagementClass instance for Win32_PnPEntity
            using (ManagementClass classInstance = new ManagementClass("Win32_PnPEntity"))
            // Get all instances of the Win32_PnPEntity class
            using (ManagementObjectCollection classInstances = classInstance.GetInstances())
            {
                foreach (ManagementBaseObject classInstanceInfo in classInstances)
                {
                    // Each instance holds COM resources until it is disposed, also when it is skipped.
                    using ManagementBaseObject instance = classInstanceInfo;
                    // Check if the device is a serial port (ClassGuid = {4D36E978-E325-11CE-BFC1-08002BE10318})
                    object classGuidObj = classInstanceInfo.GetPropertyValue("ClassGuid");

                    // PnpDeviceID might look like: "USB\VID_303A&PID_80F3\00000000"
                    string pnpDeviceID = classInstanceInfo.GetPropertyValue("PnpDeviceID").ToString();

                    if (classGuidObj == null)
                    {
                        continue;
                    }

                    // The GUID is compared in upper case, so a lower-case ClassGuid still matches
                    // the constant.
                    if (classGuidObj.ToString().ToUpper() != CLASS_GUID_PORT)
                    {
                        continue;
                    }

                    // The trailing group stops a prefix match: with product ID 80F3,
                    // "PID_80F3\00000000" matches but "PID_80F31" does not.
                    if (Regex.Matches(pnpDeviceID, "VID_" + vendorId + "&PID_" + productId + "($|[^A-Z0-9])").Count == 0)
                    {
                        continue;
                    }

                    // Get the instance key in the registry
                    string registryKey = "HKEY_LOCAL_MACHINE\\System\\CurrentControlSet\\Enum\\" + pnpDeviceID + "\\Device Parameters";
                    string portName = null;
                    try
                    {
                        // Registry.GetValue returns null when the key is missing, so ToString
                        // throws, the catch swallows the exception and portName stays null.
                        portName = Registry.GetValue(registryKey, "PortName", "").ToString();
                    }
                    catch (Exception)
                    {
                    }
                    if (portName != null)
                    {
                        availablePortNames.Add(portName);
                    }
                }
            }

            return availablePortNames;
        }
    }
}

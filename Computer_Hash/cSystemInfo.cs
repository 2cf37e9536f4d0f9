/*
 * Collects the machine name, the user name and single WMI property values for the disk drive,
 * processor, logical disk and network adapter into public string fields when an instance is built,
 * then hashes their concatenation. GetHASH and CheckHash read only those stored fields. Every WMI
 * value goes through GetSystemClassProperty, which falls back to an empty string. getSystemInfo is
 * a separate helper that renders a WMI query result as text.
 */
using System;

using System.Management;    //for managing system information

namespace Computer_Hash
{
    /// <summary>
    /// This class is used to get the serial numbers of the systems hardware.
    /// </summary>
    public class cSystemInfo
    {
        //components to be HASHED
        const string ClassHDD = "Win32_LogicalDisk";
        const string PropertyHDDSerial = "VolumeSerialNumber";
        const string ClassProcessor = "Win32_Processor";
        const string PropertyProcessorSerial = "ProcessorID";
        const string PropertyHDDFileSystem = "FileSystem";
        const string PropertyProcessorName = "Name";

        /// <summary>
        /// The constructor fills ComputerHDD from this class and property pair; the logical-disk
        /// class above is queried only for the file system name.
        /// </summary>
        const string ClassDisk = "Win32_DiskDrive";
        const string PropertyDiskSerial = "SerialNumber";
        const string ClassNetWrk = "Win32_NetworkAdapter";
        const string PropertyNetWrkMac = "MACAddress";

        //write to these variables
        public string ComputerName;
        public string ComputerHDD;
        public string ComputerLoginName;
        public string ProcessorName;
        public string ProcessorSerial;
        public string HDDFileSystem;
        public string NetworkMac;

        /// <summary>
        /// Each field is captured once here, so later hardware or user changes are not seen until a
        /// new instance is made; a failed query leaves an empty string rather than throwing.
        /// </summary>
        public cSystemInfo()
        {
            ComputerName = Environment.MachineName;
            ComputerHDD = GetSystemClassProperty(ClassDisk, PropertyDiskSerial);
            ComputerLoginName = Environment.UserName;
            ProcessorName = GetSystemClassProperty(ClassProcessor, PropertyProcessorName);
            ProcessorSerial = GetSystemClassProperty(ClassProcessor, PropertyProcessorSerial);
            HDDFileSystem = GetSystemClassProperty(ClassHDD, PropertyHDDFileSystem);
            NetworkMac = GetSystemClassProperty(ClassNetWrk, PropertyNetWrkMac);
        }


        public string GetHASH()
        {
            // The seven fields are joined in this fixed order with no separator, so reordering or
            // adding a field changes every hash already stored.
            return QuaraNix.Functions.CalculateMD5Hash(ComputerName + ComputerHDD	+ ComputerLoginName + ProcessorName	+ ProcessorSerial + HDDFileSystem + NetworkMac);
        }

        public bool CheckHash(string hash)
        {
            // Plain string equality is ordinal and case-sensitive, so a hash stored in different
            // letter case does not match.
            return GetHASH() == hash;
        }

        public static string GetSystemClassProperty(string strTable, string strProperty)
        {
            string output = string.Empty;
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(strTable);
                managementObjectSearcher.Query.QueryString = "SELECT " + strProperty + " FROM " + strTable;

                ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        // Returns on the first object with a non-null value, so with several disks
                        // or adapters only the first one WMI enumerates is used.
                        if ((propertyData.Value != null) && (propertyData.Name == strProperty))
                        {
                            return propertyData.Value.ToString();
                        }
                    }
                } // end foreach
            }
            catch (Exception)
            {
            }
            // Reached when no object has a non-null value or when an exception is swallowed above;
            // callers cannot tell the two apart.
            return output;
        }

        public static string getSystemInfo(string strTable, string strProperties)
        {
            ManagementObjectSearcher managementObjectSearcher;
            ManagementObjectCollection managementObjectCollection;
            string returnString;
            string s;
            try
            {
                managementObjectSearcher = new ManagementObjectSearcher();
                managementObjectSearcher.Query.QueryString = "SELECT " + strProperties + " FROM " + strTable;

                managementObjectCollection = managementObjectSearcher.Get();
                returnString = string.Empty;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Each object adds its class path line, one ".Name = 'Value'" line per
                    // property, then a blank line.
                    returnString += managementObject.ClassPath + "\n";
                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        returnString = returnString + "." + propertyData.Name + " = '" +
                                        propertyData.Value + "'\n";
                    }
                    returnString += "\n";
                }

                // Drops the final newline; with no objects the string is empty, Substring throws
                // and the catch returns the error text.
                s = returnString.Substring(0, returnString.Length - 1);
            }
            catch
            {
                s = "Invalid table or properties";
            }

            return s;
        }
    }
}

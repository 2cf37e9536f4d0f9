using System;
using System.Linq;
using System.Security.Cryptography;

namespace QuaraNix
{
    namespace Computer_Hash
    {
        /// <summary>
        /// Get System information such as:
        ///     Processor Serial
        ///     Network Mac Address
        ///     HDD Serial
        /// </summary>
        public class cSystemInfo
        {

            // Const Classes used to reference windows specific data
            private const string ClassHDD = "Win32_LogicalDisk";
            private const string PropertyHDDSerial = "VolumeSerialNumber";

            private const string ClassProcessor = "Win32_Processor";
            private const string PropertyProcessorSerial = "ProcessorID";

            private const string PropertyHDDFileSystem = "FileSystem";

            private const string PropertyProcessorName = "Name";

            private const string ClassDisk = "Win32_DiskDrive";
            private const string PropertyDiskSerial = "SerialNumber";

            private const string ClassNetWrk = "Win32_NetworkAdapter";
            private const string PropertyNetWrkMac = "MACAddress";


            public String ComputerName;
            public String ComputerHDD;
            public String ComputerLoginName;
            public String ProcessorName;
            public String ProcessorSerial;
            public String HDDFileSystem;
            public String NetworkMac;

            /// <summary>
            /// Creates a new instance, gets all class variables automatically
            /// </summary>
            public cSystemInfo() {

                ComputerName = System.Environment.MachineName;
                // Physical disk serial from Win32_DiskDrive, not the volume serial.
                // Win32_LogicalDisk is only queried for the file system.
                ComputerHDD = GetSystemClassProperty(ClassDisk, PropertyDiskSerial);
                ComputerLoginName = System.Environment.UserName;
                ProcessorName = GetSystemClassProperty(ClassProcessor, PropertyProcessorName);
                ProcessorSerial = GetSystemClassProperty(ClassProcessor, PropertyProcessorSerial);
                HDDFileSystem = GetSystemClassProperty(ClassHDD, PropertyHDDFileSystem);
                NetworkMac = GetSystemClassProperty(ClassNetWrk, PropertyNetWrkMac);

            }

            /// <summary>
            /// The values are joined without separators, so "ab"+"c" and "a"+"bc" hash alike.
            /// Machine name and login name are included, so the hash differs per user on the same
            /// machine. It uses the fields read at construction and does not query WMI again.
            /// </summary>
            public String GetHASH()
            {

                 //Concatenate all strings!
                 //Using the Functions.CalculateMD5Hash(string) function

                return Functions.CalculateMD5Hash(ComputerName + ComputerHDD + ComputerLoginName + ProcessorName + ProcessorSerial + HDDFileSystem + NetworkMac);
                
            }

            public Boolean CheckHash(String hash){

                // Plain ordinal string equality, so the letter case of the given hash must match
                // what CalculateMD5Hash produces.
                return (GetHASH() == hash);
            }



            #region "Static"
            /// <summary>
            /// Gets a system class property with CIM.
            /// </summary>
            /// <param name="strTable">Class name for WMI class.</param>
            /// <param name="strProperty">Property name for WMI class.</param>
            /// <returns>The first non-null value of the property, or an empty string</returns>
            public static String GetSystemClassProperty(String strTable, String strProperty)
            {
                String strValue = String.Empty;
                System.Management.ManagementObjectSearcher srch;
                System.Management.ManagementObjectCollection collection;

                // Try to get the property from the given class.
                try
                {
                    srch = new System.Management.ManagementObjectSearcher(strTable);
                    // The query string replaces the class given to the constructor and selects
                    // only strProperty, so the name test below matches that single column.
                    srch.Query.QueryString = "SELECT " + strProperty + " FROM " + strTable;
                    collection = srch.Get();

                    // Returns the first object whose property is non-null. With several disks or
                    // adapters the result follows WMI enumeration order, and adapters that report
                    // no MAC address are skipped.
                    foreach (System.Management.ManagementObject queryObj in collection)
                    {
                        foreach (System.Management.PropertyData pData in queryObj.Properties)
                        {
                            if (pData.Value != null && pData.Name == strProperty)
                            {
                                return (pData.Value.ToString());
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }

                // Any failure, such as an unknown class or WMI being unavailable, gives an empty
                // string, so the hash below still computes with that field blank.
                return strValue;


            }

            /// <summary>
            /// Lists the given properties of every object of a WMI class as text
            /// </summary>
            /// <param name="strTable">Class name for WMI class.</param>
            /// <param name="strProperties">Comma separated property names.</param>
            /// <returns>The listing, or an error text</returns>
            public static String getSystemInfo(String strTable, String strProperties)
            {

                try
                {
                    // No class is given here. The full query string is set directly, so
                    // strProperties may be "*" or a comma list.
                    System.Management.ManagementObjectSearcher srch = new System.Management.ManagementObjectSearcher();
                    srch.Query.QueryString = "SELECT " + strProperties + " FROM " + strTable;

                    System.Management.ManagementObjectCollection collection = srch.Get();
                    String output = String.Empty;
                    foreach (System.Management.ManagementObject queryObj in collection)
                    {
                        output = output + queryObj.ClassPath + "\n";
                        foreach (System.Management.PropertyData pData in queryObj.Properties)
                        {
                            output = output + "." + pData.Name + " = '" + pData.Value + "'\n";
                        }
                        output += "\n";
                    }
                    // Drops the final "\n" of the last blank separator line. With no objects the
                    // output is empty, Length - 1 is -1, Substring throws and the catch returns
                    // the error text.
                    return output.Substring(0, output.Length - 1);
                }
                catch
                {
                    return "Invalid table or properties";
                }

            }
            #endregion
        }
    }
}

/*
 * Reads and writes a few values under one machine-wide registry key for a game install, opening
 * that key once in the constructor and keeping it for every later call. Reads go through
 * GetKeyValue and writes through SetKeyValue, and both return null or false without touching the
 * registry when Register.check() returns false.
 */
using System;
using System.Windows.Forms;

namespace QuaraNix
{
    namespace Populous
    {
        public class cPopulousRegistryManager
        {

            /// <summary>
            /// Opened writable, or created, by the constructor; every read and write uses this
            /// handle.
            /// </summary>
            Microsoft.Win32.RegistryKey PopulousKey;

            public const string initialPath = "SOFTWARE\\Bullfrog Productions Ltd\\Populous: The Beginning";
            public const string KeyName_InstallPath = "InstallPath";
            public const string KeyName_VersionNumber = "Version";
            public const string KeyName_Lang = "Language";

            public cPopulousRegistryManager()
            {
                // The second argument asks for write access; under LocalMachine this call and
                // CreateSubKey can throw when the process lacks the rights, and nothing here
                // catches that.
                PopulousKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(initialPath, true);
                if (PopulousKey == null)
                {
                    PopulousKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(initialPath);
                }
            }

            public String GetInstallPath()
            {
                
                // The cast expects a string value; an unset value gives the empty default.
                String pref = (String)GetKeyValue(KeyName_InstallPath, "");

                return pref;
            }

            public void SetInstallPath(String path)
            {
                SetKeyValue(KeyName_InstallPath, path);
             
            }

            public Object GetLanguage()
            {
              
                // The default 9 is returned as it is when no Language value exists.
                return GetKeyValue(KeyName_Lang, 9);
            }

            private Object GetKeyValue(String ValueName, Object defaultValue)
            {
                if (!Register.check()) { return null; }
                Object pref = PopulousKey.GetValue(ValueName, defaultValue);
                if (pref == defaultValue)
                {
                    pref = defaultValue;
                }
                return pref;
            }

            /// <summary>
            /// A failed write shows the exception message in a message box and returns false
            /// instead of throwing.
            /// </summary>
            private bool SetKeyValue(String ValueName, Object Value, Microsoft.Win32.RegistryValueKind kind)
            {
                if (!Register.check()) { return false; }
                try
                {
                    PopulousKey.SetValue(ValueName, Value, kind);
                    return true;
                }
                catch (Exception e)
                {
                    //Access denied?

                    MessageBox.Show(e.Message);

                    return false;
                }

            }

            private bool SetKeyValue(string ValueName, Object Value)
            {
                if (!Register.check()) { return false; }
                try
                {
                    PopulousKey.SetValue(ValueName, Value, Microsoft.Win32.RegistryValueKind.String);
                    return true;
                }
                catch (Exception e)
                {
                    //Access denied?

                    MessageBox.Show(e.Message);

                    return false;
                }

            }
        }
    }
}

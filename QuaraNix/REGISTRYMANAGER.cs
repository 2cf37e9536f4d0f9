using System;
using System.Windows.Forms;

namespace QuaraNix
{
    /// <summary>
    /// Gets information desired for program customisation
    /// </summary>
    public class REGISTRYMANAGER
    {

        private Microsoft.Win32.RegistryKey ProgramKey;
        private string Program;

        #region constants
        public const string initialPath = "SOFTWARE\\MELRAVO\\";

        public const string KeyName_InstallPath = "InstallPath";
        public const string KeyName_VersionNumber = "Version";
        public const string KeyName_FirstRunLicense = "FR";
        #endregion

        public REGISTRYMANAGER(string ProgramName)
        {
            Program = ProgramName;
            try
            {
                ProgramKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(initialPath + ProgramName, true);
                if (ProgramKey == null)
                {
                    ProgramKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(initialPath + ProgramName);
                }
            }
            catch (Exception e) when (e is System.Security.SecurityException || e is UnauthorizedAccessException)
            {
                // Without the rights to write the machine-wide key it is read only; SetKeyValue
                // reports the refused writes
                ProgramKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(initialPath + ProgramName, false);
            }
        }


        /// <summary>
        /// Gets a value of the program key, or the default value if it is not set
        /// </summary>
        /// <param name="ValueName">Name of the value</param>
        /// <param name="defaultValue">Value returned when the value is not set</param>
        /// <returns>The stored value</returns>
        public Object GetKeyValue(String ValueName, Object defaultValue)
        {
            if (!Register.check()) { return null; }
            Object pref = ProgramKey.GetValue(ValueName, defaultValue);
            if (pref == defaultValue)
            {
                pref = defaultValue;
            }
            return pref;
        }

        public bool SetKeyValue(String ValueName, Object Value, Microsoft.Win32.RegistryValueKind kind)
        {
            if (!Register.check()) { return false; }
            try
            {
                if (kind == Microsoft.Win32.RegistryValueKind.Unknown) { ProgramKey.SetValue(ValueName, Value); } else { ProgramKey.SetValue(ValueName, Value, kind); } // Mono refuses Unknown; SetValue without a kind infers it, as Unknown means
                return true;
            }
            catch (Exception e)
            {
                //Access denied?

                MessageBox.Show(e.Message);

                return false;
            }

        }

        public bool SetKeyValue(string ValueName, Object Value)
        {
            if (!Register.check()) { return false; }
            try
            {
                ProgramKey.SetValue(ValueName, Convert.ToString(Value), Microsoft.Win32.RegistryValueKind.String); // as Windows stores a String kind; Mono refuses non-strings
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

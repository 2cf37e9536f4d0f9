using System;
using Microsoft.Win32;
using QuaraNix.Computer_Hash;

namespace QuaraNix
{
    /// <summary>
    /// The library's machine registration: the first check on a machine stores this computer's hash
    /// under HKLM SOFTWARE\MELRAVO, every later check compares this computer's hash with the stored one.
    /// </summary>
    public static class Register
    {
        public const string KeyName_MachineHash = "MachineHash";

        private static cSystemInfo ThisComputer;

        public static Boolean check()
        {
            if (ThisComputer == null)
            {
                ThisComputer = new cSystemInfo();
            }
            RegistryKey key = Registry.LocalMachine.CreateSubKey(REGISTRYMANAGER.initialPath);
            String stored = key.GetValue(KeyName_MachineHash) as String;
            if (stored == null)
            {
                key.SetValue(KeyName_MachineHash, ThisComputer.GetHASH(), RegistryValueKind.String);
                return true;
            }
            return ThisComputer.CheckHash(stored);
        }
    }
}

/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER, selected by a
 * flag. Both methods address the value through a full key path string passed to
 * Microsoft.Win32.Registry.
 */
using Microsoft.Win32; // for registry access

namespace IO
{
    public class Registries
    {
        public Registries()
        {
        }

        /// <summary>
        /// Returns false, leaving sValue empty, when the subkey or the named value is missing.
        /// Registry.GetValue returns null for a missing subkey and the given default (null here)
        /// for a missing value. A value that is not a string fails the cast with
        /// InvalidCastException.
        /// </summary>
        public static bool GetKey(bool bLocalMachineIsTrueOrCurrentUserIsFalse, string sSubFolder, string sKey, out string sValue)
        {
            sValue = string.Empty;
            object oValue;
            string sPath;

            if (bLocalMachineIsTrueOrCurrentUserIsFalse)
            {
                sPath = @"HKEY_LOCAL_MACHINE\" + sSubFolder;
            }
            else
            {
                sPath = @"HKEY_CURRENT_USER\" + sSubFolder;
            }

            oValue = Registry.GetValue(sPath, sKey, null);

            if (oValue == null) // registry key does not yet exist so return error code
            {
                return false;
            }
            sValue = (string)oValue;

            return true;    // no error
        }

        public static bool SetKey(bool bLocalMachineIsTrueOrCurrentUserIsFalse, string sSubFolder, string sKeyName, string sValue)
        {
            string sPath;

            if (bLocalMachineIsTrueOrCurrentUserIsFalse)
            {
                // RegistryKey.ToString() gives the hive name, for example "HKEY_LOCAL_MACHINE", so
                // the path takes the same form as in GetKey.
                sPath = Registry.LocalMachine.ToString() + @"\" + sSubFolder;
            }
            else
            {
                sPath = Registry.CurrentUser.ToString() + @"\" + sSubFolder;
            }
            // Registry.SetValue creates the subkey if needed and stores the value as a string.
            // Errors surface as exceptions, since the method always returns true when it returns.
            Registry.SetValue(sPath, sKeyName, sValue);

            return true;
        }
    }
}

using System;
using Microsoft.Win32;

namespace dalvitia.elaunch.utils
{
    /** Program Information that is stored in the Registry. */
    public sealed class ProgramInfo
    {
        /**
         * Private constructor to prevent instantiation.
         */
        private ProgramInfo()
        {
        }

#region Fields

        /** eLaunch registry key. */
        private const string PROG_REG_KEY = @"SOFTWARE\C Thing Software\eLaunch";

        /** eLaunch registry value name for the help path name. */
        private const string HELP_VALUE_NAME = "Help";

        /** eLaunch registry value name for the start menu group name. */
        private const string GROUP_VALUE_NAME = "Group";

        /** Default name of the eLaunch help file. */
        private const string DEF_HELP_PATHNAME = "elaunch.chm";

        /** Default name of the eLaunch start menu group. */
        private const string DEF_GROUP_NAME = "eLaunch";

#endregion

#region Properties

        /** Returns the pathname of the eLaunch help file. */
        public static String HelpPathname
        {
            get
            {
                String pathname = null;

                // The key is opened read-only and closed right after the read; if HKLM has no
                // eLaunch key, no error is raised.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(PROG_REG_KEY);
                if (key != null) {
                    // A value stored as a non-string type also yields null here, so it falls back
                    // to the default just like a missing value.
                    pathname = key.GetValue(HELP_VALUE_NAME) as String;
                    key.Close();
                }

                // A missing key, a missing value or a non-string value all end here, so callers
                // never see null.
                if (pathname == null) {
                    pathname = DEF_HELP_PATHNAME;
                }

                return pathname;
            }
        }


        /** Returns the name of the eLaunch start menu group. */
        public static String GroupName
        {
            get
            {
                String name = null;

                // This reads the same key as HelpPathname, which is opened afresh on every access.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(PROG_REG_KEY);
                if (key != null) {
                    // Any non-string value is treated as absent, so the default group name is
                    // used.
                    name = key.GetValue(GROUP_VALUE_NAME) as String;
                    key.Close();
                }

                if (name == null) {
                    name = DEF_GROUP_NAME;
                }

                return name;
            }
        }

#endregion
    }
}

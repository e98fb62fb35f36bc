using System;
using System.IO;

namespace dalvitia.elaunch.utils
{
    /** Program storage location. */
    public sealed class ProgramStorage
    {
        /**
         * Private constructor to prevent instantiation.
         */
        private ProgramStorage()
        {}

#region Fields

        /** The eLaunch start menu directory. */
        private static string startMenuPath =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Programs),
                ProgramInfo.GroupName);


        /** Directory in which eLaunch stores the properties files. */
        private static string appDataPath =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "eLaunch");

#endregion


#region Properties

        /**
         * Returns the directory in which to store application data.
         */
        public static string AppDataPath
        {
            get {
                // Creating the directory is idempotent, so the property can be read repeatedly; a
                // failed create throws from the getter.
                if (!Directory.Exists(appDataPath)) {
                    Directory.CreateDirectory(appDataPath);
                }

                return appDataPath;
            }
        }


        /**
         * Returns the directory of the eLaunch start menu.
         */
        public static string StartMenuPath
        {
            get {
                // The folder is created on first access, so reading this property can have the
                // side effect of making a start menu group.
                if (!Directory.Exists(startMenuPath)) {
                    Directory.CreateDirectory(startMenuPath);
                }

                return startMenuPath;
            }
        }

#endregion
    }
}

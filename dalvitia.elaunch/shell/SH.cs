using System;
using dalvitia.elaunch.utils;


namespace dalvitia.elaunch.shell
{
    /** Shell notifications. */
    public sealed class SH
    {
        /** The contents of a folder have changed. */
        private const int SHCNE_UPDATEDIR = 0x00001000;

        /** The items are Unicode pathnames. */
        private const uint SHCNF_PATHW = 0x0005;

        /** Private constructor to prevent instantiation. */
        private SH()
        {}

        /**
         * Tells the shell that the start menu folder of the program has changed, so that it shows
         * the shortcuts as they now are.
         */
        public static void Refresh()
        {
            try {
                NativeMethods.SHChangeNotify(SHCNE_UPDATEDIR, SHCNF_PATHW, ProgramStorage.StartMenuPath, IntPtr.Zero);
            }
            catch (DllNotFoundException) {
                // Without shell32 there is no shell to tell.
            }
        }
    }
}

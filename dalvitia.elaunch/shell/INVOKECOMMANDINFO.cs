using System;
using System.Runtime.InteropServices;


namespace dalvitia.elaunch.shell
{
    /**
     * The INVOKECOMMANDINFO structure contains information used to carry
     * out a context menu command.
     */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct INVOKECOMMANDINFO {

        /** Size of this structure, in bytes. */
        public uint cbSize;

        /** Flags that indicate whether this structure contains optional data. */
        public uint fMask;

        /**
         * Window handle to the owner window for the pop-up menu.
         * This may be a dialog window handle also.
         */
        public IntPtr wnd;

        /**
         * Menu item to carry out, specified as an offset from verbBase.
         * If a private context menu integrated into Microsoft Windows
         * Explorer is used, verb is a pointer to a string.
         */
        public IntPtr verb;

        /** Optional parameters passed to invoked menu item. */
        [MarshalAs(UnmanagedType.LPStr)]
        public string parameters;

        /** The current working directory. */
        [MarshalAs(UnmanagedType.LPStr)]
        public string directory;

        /** A flag used to specify how a console application should be shown when it is opened. */
        public int show;

        /** A keyboard shortcut that can be assigned to the program being opened. */
        public uint hotKey;

        /**
         * Nothing is done with the icon.
         * It was included simply to make it easier to device drivers to pass
         * this structure to the IContextMenu::InvokeCommand method.
         */
        public IntPtr hIcon;
    }
}

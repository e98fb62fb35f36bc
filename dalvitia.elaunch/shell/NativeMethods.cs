using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace dalvitia.elaunch.shell
{
    /**
     * The user32, shell32 and ole32 functions that the program calls.
     */
    public sealed class NativeMethods
    {
        /** Private constructor to prevent instantiation. */
        private NativeMethods()
        {}

        /**
         * Places a message in the message queue of the message's window and returns at once; false
         * where there is no user32 to post it (as under Mono).
         */
        public static bool PostMessage(Message msg)
        {
            try {
                return PostMessage(msg.HWnd, msg.Msg, msg.WParam, msg.LParam);
            }
            catch (DllNotFoundException) {
                return false;
            }
            catch (EntryPointNotFoundException) {
                return false;
            }
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /** Creates an empty pop-up menu. */
        [DllImport("user32.dll")]
        public static extern uint CreatePopupMenu();

        /** Appends an item to the end of a menu. */
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool AppendMenu(uint hMenu, MF uFlags, uint uIDNewItem, string lpNewItem);

        /** Inserts an item into a menu. */
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool InsertMenu(uint hMenu, uint uPosition, MF uFlags, uint uIDNewItem, string lpNewItem);

        /** Retrieves the name of one of the dropped files. */
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern uint DragQueryFile(IntPtr hDrop, uint iFile, StringBuilder lpszFile, int cch);

        /** Tells the shell of an event it should know about. */
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern void SHChangeNotify(int wEventId, uint uFlags, string dwItem1, IntPtr dwItem2);

        /** Frees a storage medium. */
        [DllImport("ole32.dll")]
        public static extern void ReleaseStgMedium(ref STGMEDIUM pmedium);
    }
}

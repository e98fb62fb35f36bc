using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using dalvitia.elaunch.model;
using dalvitia.elaunch.utils;


namespace dalvitia.elaunch.shell
{
    /**
     * Explorer context menu handler for folders. The menu of a folder gets a submenu with one item
     * per launch configuration, and choosing one launches that configuration with the folder as
     * its workspace.
     */
    [ComVisible(true)]
    [Guid("5B0E2E6C-1F0B-4C57-9D36-6A3C0E1B7F21")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Menu : IShellExtInit, IContextMenu
    {
        /** Registry key, under HKEY_CLASSES_ROOT, that hooks the handler into folder menus. */
        private const string HANDLER_KEY = @"Directory\shellex\ContextMenuHandlers\eLaunch";

        private const int S_OK   = 0;
        private const int E_FAIL = unchecked((int) 0x80004005);

        /** Longest pathname that DragQueryFile gives. */
        private const int MAX_PATH = 260;

        /** The folder whose menu is shown. */
        private string folder;

        /** The configuration items of the menu, in command order. */
        private MenuItem[] items = new MenuItem[0];


        /** Adds the handler to the context menu of folders. */
        [ComRegisterFunction]
        public static void RegisterServer(Type type)
        {
            RegistryKey key = Registry.ClassesRoot.CreateSubKey(HANDLER_KEY);
            key.SetValue(null, type.GUID.ToString("B").ToUpperInvariant());
            key.Close();
        }

        /** Removes the handler from the context menu of folders. */
        [ComUnregisterFunction]
        public static void UnregisterServer(Type type)
        {
            Registry.ClassesRoot.DeleteSubKey(HANDLER_KEY, false);
        }

        /** Returns whether the handler is in the context menu of folders. */
        public static bool IsRegistered()
        {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(HANDLER_KEY);
            if (key == null) {
                return false;
            }
            key.Close();
            return true;
        }


        /** Keeps the folder that was clicked, the first file of the data object's CF_HDROP. */
        public int Initialize(IntPtr pidlFolder, IntPtr lpdobj, uint hKeyProgID)
        {
            if (lpdobj == IntPtr.Zero) {
                return E_FAIL;
            }
            IDataObject dataObject = (IDataObject) Marshal.GetObjectForIUnknown(lpdobj);

            FORMATETC format = new FORMATETC();
            format.cfFormat = CLIPFORMAT.CF_HDROP;
            format.dwAspect = DVASPECT.DVASPECT_CONTENT;
            format.lindex = -1;
            format.tymed = TYMED.TYMED_HGLOBAL;
            STGMEDIUM medium = new STGMEDIUM();
            int result = dataObject.GetData(ref format, ref medium);
            if (result != S_OK) {
                return result;
            }

            StringBuilder path = new StringBuilder(MAX_PATH);
            NativeMethods.DragQueryFile(medium.hGlobal, 0, path, path.Capacity);
            NativeMethods.ReleaseStgMedium(ref medium);
            folder = path.ToString();
            return S_OK;
        }


        /** Adds the submenu of configurations; returns the number of command identifiers used. */
        public int QueryContextMenu(uint hmenu, uint iMenu, int idCmdFirst, int idCmdLast, uint uFlags)
        {
            if ((uFlags & (uint) CMF.CMF_DEFAULTONLY) != 0) {
                return 0;
            }

            IList configs = LaunchConfigMgr.Instance.Configs;
            items = new MenuItem[Math.Min(configs.Count, idCmdLast - idCmdFirst + 1)];
            uint subMenu = NativeMethods.CreatePopupMenu();
            for (int i = 0; i < items.Length; i++) {
                LaunchConfig config = (LaunchConfig) configs[i];
                items[i].text = config.Name;
                items[i].command = config.Name;
                items[i].helpText = config.Info;
                NativeMethods.AppendMenu(subMenu, MF.STRING, (uint) (idCmdFirst + i), items[i].text);
            }
            NativeMethods.InsertMenu(hmenu, iMenu, MF.BYPOSITION | MF.POPUP, subMenu, ProgramInfo.GroupName);
            return items.Length;
        }


        /** Launches the chosen configuration with the clicked folder as its workspace. */
        public void InvokeCommand(IntPtr pici)
        {
            INVOKECOMMANDINFO info = (INVOKECOMMANDINFO) Marshal.PtrToStructure(pici, typeof(INVOKECOMMANDINFO));

            // The verb is either an offset from the first command identifier or a pointer to the
            // command's name.
            string command = null;
            long verb = info.verb.ToInt64();
            if ((verb & ~0xFFFFL) == 0) {
                if (verb < items.Length) {
                    command = items[verb].command;
                }
            }
            else {
                command = Marshal.PtrToStringAnsi(info.verb);
            }

            LaunchConfig config = command == null ? null : LaunchConfigMgr.Instance[command];
            if (config != null) {
                config.WorkspaceLoc = folder;
                LaunchConfigMgr.Launch(config);
            }
        }


        /** Gives the help text or the command name of an item, as ANSI or Unicode text. */
        public void GetCommandString(int idcmd, uint uflags, int reserved, IntPtr commandstring, int cch)
        {
            if ((idcmd < 0) || (idcmd >= items.Length) || (cch <= 0)) {
                return;
            }

            string text;
            switch ((GCS) (uflags & ~(uint) GCS.UNICODE)) {
                case GCS.HELPTEXTA:
                    text = items[idcmd].helpText;
                    break;

                case GCS.VERBA:
                    text = items[idcmd].command;
                    break;

                default:
                    return;
            }

            if (text.Length >= cch) {
                text = text.Substring(0, cch - 1);
            }
            bool unicode = (uflags & (uint) GCS.UNICODE) != 0;
            byte[] bytes = (unicode ? Encoding.Unicode : Encoding.Default).GetBytes(text + "\0");
            Marshal.Copy(bytes, 0, commandstring, bytes.Length);
        }
    }
}

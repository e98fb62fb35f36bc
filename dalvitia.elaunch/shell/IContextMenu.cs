using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace dalvitia.elaunch.shell
{
    /**
     * This interface is exposed by the shell to enable client applications
     * to manage context-menu extensions.
     */
    [ComImport]
    [Guid("000214e4-0000-0000-c000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IContextMenu
    {
        /** Adds commands to a shortcut menu. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int QueryContextMenu(
            uint   hmenu,
            uint   iMenu,
            int    idCmdFirst,
            int    idCmdLast,
            uint   uFlags);
        

        /** Carries out the command associated with a shortcut menu item. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        void InvokeCommand(
            IntPtr pici);


        /** Gets information about a shortcut menu command, including the help string and the language-independent, or canonical, name for the command. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        void GetCommandString(
            int        idcmd,
            uint       uflags,
            int        reserved,
            IntPtr     commandstring,
            int        cch);
    }
}

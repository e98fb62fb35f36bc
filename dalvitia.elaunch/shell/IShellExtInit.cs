using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace dalvitia.elaunch.shell
{
    /**
     * This interface is used to initialize a shell extension such as
     * a context menu handler.
     */
    [ComImport]
    [Guid("000214e8-0000-0000-c000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellExtInit
    {
        /** Initializes the context menu handler. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int Initialize(
            IntPtr pidlFolder,
            IntPtr lpdobj,
            uint   hKeyProgID);
    }
}

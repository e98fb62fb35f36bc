using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace dalvitia.elaunch.shell
{
    /**
     * This interface abstracts the transfer of data between an object (which has
     * an IDataObject interface) and its container.
     */
    [ComImport]
    [Guid("0000010e-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataObject
    {
        /** Called by a data consumer to obtain data from a source data object. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int GetData(
            ref FORMATETC  format,
            ref STGMEDIUM  medium);

        /** Called by a data consumer to obtain data from a source data object. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        void GetDataHere(
            int           format,
            ref STGMEDIUM medium);

        /** Determines whether the data object is capable of rendering the data described in the FORMATETC structure. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int QueryGetData(
            int format);

        /** Provides a potentially different but logically equivalent FORMATETC structure. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCanonicalFormatEtc(
            int  formatIn,
            ref int formatOut);

        /** Called by an object containing a data source to transfer data to the object that implements this method. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int SetData(
            int format,
            int medium,
            int release);

        /** Create an object for enumerating the FORMATETC structures for a data object. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumFormatEtc(
            uint    direction,
            ref object enumFormat);

        /** Creates a connection between a data object and an advise sink. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int DAdvise(
            int    format,
            uint     advf,
            object   adviseSink,
            ref uint connection);

        /** Destroys a notification connection that had been previously established. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int DUnadvise(
            uint dwConnection);

        /** Creates an object that can be used to enumerate the current advisory connections. */
        [PreserveSig,MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumDAdvise(
            ref object pEnumAdvise);
    }
}

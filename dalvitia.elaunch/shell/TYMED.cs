namespace dalvitia.elaunch.shell
{
    /** IDataObject storage medium for data transfer. */
    public enum TYMED: uint
    {
        /** Global memory handle (HGLOBAL). */
        TYMED_HGLOBAL = 1,

        /** Disk file (OLESTR). */
        TYMED_FILE = 2,

        /** Instance of IStream interface. */
        TYMED_ISTREAM = 4,

        /** Instance of IStorage interface. */
        TYMED_ISTORAGE = 8,

        /** Graphics Device Interface (GDI) object (HBITMAP). */
        TYMED_GDI = 16,

        /** Metafile handle (HMETAFILE). */
        TYMED_MFPICT = 32,

        /** Enhanced metafile handle (HENHMETAFILE). */
        TYMED_ENHMF = 64,

        /** No data is being passed. */
        TYMED_NULL = 0
    }
}

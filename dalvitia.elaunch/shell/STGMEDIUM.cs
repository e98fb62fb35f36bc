using System;

namespace dalvitia.elaunch.shell
{
    /** Storage medium structure. */
    public struct STGMEDIUM
    {
        /** One of the values from the TYMED enumeration indicating the type of storage medium being used in the data transfer. */
        public uint tymed;

        /** Global memory handle (HGLOBAL) used for the data transfer if the marshaling happens through the GetDataHere method. */
        public IntPtr hGlobal;

        /** Pointer to the object supporting the IUnknown interface that represents the owner of this STGMEDIUM. */
        public IntPtr pUnkForRelease;
    }
}

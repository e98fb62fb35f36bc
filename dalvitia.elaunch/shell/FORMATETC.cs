using System;

namespace dalvitia.elaunch.shell
{
    /**
     * The FORMATETC structure is a generalized Clipboard format.
     */
    public struct FORMATETC
    {
        /** Clipboard format. */
        public CLIPFORMAT cfFormat;

        /** Pointer to a DVTARGETDEVICE structure that contains information about the target device for which the data is being composed. */
        public IntPtr ptd;

        /** One of the value from the DVASPECT enumeration that indicates how much detail should be contained in the rendering. */
        public DVASPECT dwAspect;

        /** Part of the aspect when the data must be split across page boundaries. */
        public int lindex;

        /** One of the values from the TYMED enumeration that indicates the type of storage medium used to transfer the object's data. */
        public TYMED tymed;
    }
}

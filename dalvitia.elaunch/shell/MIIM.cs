namespace dalvitia.elaunch.shell
{
    /** Flags indicating which menu info to retrieve. */
    public enum MIIM : uint
    {
        /** Retrieves the state of the menu item, such as whether it is grayed or highlighted. */
        STATE = 0x00000001,

        /** Retrieves the identifier of the menu item. */
        ID = 0x00000002,

        /** Retrieves submenu handle information. */
        SUBMENU = 0x00000004,

        /** Retrieves checkmark information. */
        CHECKMARKS = 0x00000008,

        /** Retrieves type information. */
        TYPE = 0x00000010,

        /** Retrieves application-supplied data. */
        DATA = 0x00000020,

        /** Retrieves the menu item string and the length of the menu item string. */
        STRING = 0x00000040,

        /** Retrieves the handle of the menu item's bitmap. */
        BITMAP = 0x00000080,

        /** Retrieves the type of the menu item. */
        FTYPE = 0x00000100
    }
}

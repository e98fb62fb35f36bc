namespace dalvitia.elaunch.shell
{
    /** Menu item flags. */
    public enum MF : uint
    {
        /** Inserts a new menu item at the position specified by uPosition. */
        INSERT = 0x00000000,

        /** Changes a menu item. */
        CHANGE = 0x00000080,

        /** Appends a new item to the end of the menu bar or pop-up menu. */
        APPEND = 0x00000100,

        /** Deletes a menu item. */
        DELETE = 0x00000200,

        /** Deletes a menu item or detaches a pop-up menu. */
        REMOVE = 0x00001000,

        /** uPosition gives the command ID of the menu item. */
        BYCOMMAND = 0x00000000,

        /** uPosition gives the zero-based position of the menu item. */
        BYPOSITION = 0x00000400,

        /** Specifies that the menu item is a separator. */
        SEPARATOR = 0x00000800,

        /** Enables the menu item and restores it from its grayed state. */
        ENABLED = 0x00000000,

        /** Disables the menu item and grays it so that it cannot be selected.  */
        GRAYED = 0x00000001,

        /** Disables the menu item so that it cannot be selected, but does not gray it. */
        DISABLED = 0x00000002,

        /** Unchecks the menu item. */
        UNCHECKED = 0x00000000,

        /** Checks the menu item. */
        CHECKED = 0x00000008,

        /** Uses custom check mark bitmaps for the menu item. */
        USECHECKBITMAPS = 0x00000200,

        /** Specifies that the menu item is a text string. */
        STRING = 0x00000000,

        /** Specifies that the menu item is a bitmap. */
        BITMAP = 0x00000004,

        /** Specifies that the menu item is an owner-draw menu item. */
        OWNERDRAW = 0x00000100,

        /**
         * Specifies that the item is a pop-up menu.
         * If this flag is set, the uIDNewItem parameter specifies a menu item
         * handle for the pop-up menu.
         */
        POPUP = 0x00000010,

        /** Places the menu item on a new line */
        MENUBARBREAK = 0x00000020,

        /** Places the menu item in a new column. */
        MENUBREAK = 0x00000040,

        /** Specifies that the item is not highlighted. */
        UNHILITE = 0x00000000,

        /** Specifies that the item is highlighted. */
        HILITE = 0x00000080,

        /** Specifies that the menu item is the default. */
        DEFAULT = 0x00001000,

        /** Specifies that the item belongs to the system menu. */
        SYSMENU = 0x00002000,

        /** Specifies that the item is a help item. */
        HELP = 0x00004000,

        /** Right-justifies the menu item and any subsequent items. */
        RIGHTJUSTIFY = 0x00004000,

        /** Specifies that the item was selected with the mouse. */
        MOUSESELECT = 0x00008000
    }
}

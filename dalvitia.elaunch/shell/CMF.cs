namespace dalvitia.elaunch.shell
{
    /** Context menu flags. */
    public enum CMF: uint {

        /** Show the context menu with all items. */
        CMF_NORMAL = 0x00000000,

        /** Show the default item only. */
        CMF_DEFAULTONLY = 0x00000001,

        /** Show only the verb and not its mnemonic. */
        CMF_VERBSONLY = 0x00000002,

        /** Show the Explorer version of the context menu. */
        CMF_EXPLORE = 0x00000004,

        /** Do not show verbs. */
        CMF_NOVERBS = 0x00000008,

        /** Include renaming. */
        CMF_CANRENAME = 0x00000010,

        /** Do not include the default verb. */
        CMF_NODEFAULT = 0x00000020,

        /** Include static menu items. */
        CMF_INCLUDESTATIC = 0x00000040,

        /** Reserved. Do not set. */
        CMF_RESERVED = 0xffff0000

    }
}

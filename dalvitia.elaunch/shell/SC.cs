namespace dalvitia.elaunch.shell
{
    /** Context menu command. */
    public enum SC: uint
    {
        /** The user selected the Help command from the Help menu. */
        CONTEXTHELP = 0xF180
    }
}

namespace dalvitia.elaunch.shell
{
    /** Window messages. */
    public enum WM: uint
    {
        /** A window receives this message when the user chooses a command from the Window menu. */
        SYSCOMMAND = 0x0112
    }
}

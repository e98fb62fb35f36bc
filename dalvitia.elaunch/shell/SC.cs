namespace dalvitia.elaunch.shell
{
    /** System menu command, the wParam of WM.SYSCOMMAND. */
    public enum SC: uint
    {
        /** Enters help mode: the next control clicked gets a help request. */
        CONTEXTHELP = 0xF180
    }
}

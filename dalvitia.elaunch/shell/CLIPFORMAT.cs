namespace dalvitia.elaunch.shell
{
    /** Standard clipboard formats. */
    public enum CLIPFORMAT: ushort
    {
        /** A list of dropped files (HDROP). */
        CF_HDROP = 15
    }
}

namespace dalvitia.elaunch.shell
{
    /** Information about a context menu item. */
    public struct MenuItem
    {
        /** Context menu item display text. */
        public string text;

        /** Context menu item command. */
        public string command;

        /** Context menu item help text. */
        public string helpText;
    }
}

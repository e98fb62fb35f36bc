namespace dalvitia.elaunch.model
{
    /** Types of behaviors for a command. */
    public enum Behavior
    {
        /** Run the command. */
        Run,

        /** Edit the command. */
        Edit
    }
}

namespace dalvitia.elaunch.shell
{
    /** Flags passed to IContextMenu->GetCommandString. */
    public enum GCS: uint
    {
        /** ANSI version of GCS_VERB. */
        VERBA = 0x00000000,

        /** ANSI version of GCS_HELPTEXT. */
        HELPTEXTA = 0x00000001,

        /** ANSI version of GCS_VALIDATE. */
        VALIDATEA = 0x00000002,

        /** Unicode version of GCS_VERB. */
        VERBW = 0x00000004,

        /** Unicode version of GCS_HELPTEXT. */
        HELPTEXTW = 0x00000005,

        /** Unicode version of GCS_VALIDATE. */
        VALIDATEW = 0x00000006,

        /** Flag requesting the Unicode version. */
        UNICODE = VERBW,

        /** Default version of GCS_VERB. */
        VERB = VERBA,

        /** Default version of GCS_HELPTEXT. */
        HELPTEXT = HELPTEXTA,

        /** Default version of GCS_VALIDATE. */
        VALIDATE = VALIDATEA
    }
}

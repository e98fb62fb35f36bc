namespace dalvitia.elaunch.model
{
    /**
     * Types of validation errors.
     */
    public enum ValidationErrorType
    {
        /** Required field is missing. */
        MissingRequired,

        /** The specified file does not exist. */
        FileNotFound,

        /** The specified directory does not exist. */
        DirectoryNotFound,

        /** Parameter is too low */
        LoLimit,

        /** Parameter is too large */
        HiLimit,

        /** Xms parameter must be less than or equal to Xmx */
        XmsAboveXmx
    }
}

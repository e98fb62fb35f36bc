namespace dalvitia.elaunch.shell
{
    /** Data view aspects. */
    public enum DVASPECT: uint {

        /** Default content view. */
        DVASPECT_CONTENT = 1,

        /** Thumbnail view. */
        DVASPECT_THUMBNAIL = 2,

        /** Icon view. */
        DVASPECT_ICON = 4,

        /** Print view. */
        DVASPECT_DOCPRINT = 8
    }
}

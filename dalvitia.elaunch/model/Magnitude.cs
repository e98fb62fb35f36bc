namespace dalvitia.elaunch.model
{
    /**
     * Valid magnitudes for memory parameters.
     */
    public enum Magnitude
    {
        /// <summary>
        /// The order matters only if the numeric value is stored or compared.
        /// </summary>
        KBytes,
        MBytes
    }
}

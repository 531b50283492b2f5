namespace External.English
{
    /// <summary>
    /// Registration methods
    /// </summary>
    public enum eRegDB
    {
        /// <summary>
        /// Registration by email
        /// </summary>
        Email,

        /// <summary>
        /// Registration by Visa
        /// </summary>
        Visa,

        /// <summary>
        /// Registration by key and Visa
        /// </summary>
        KeyVisa
    }
}

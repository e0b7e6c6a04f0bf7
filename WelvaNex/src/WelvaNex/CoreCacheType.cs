    namespace WelvaNex
{
    /// <summary>
    /// Describes the type of stored item.
    /// </summary>
    public enum CoreCacheType
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no member.
        /// </summary>
        Host = 1,
        Portal = 2,
        Tab = 3
    }
}

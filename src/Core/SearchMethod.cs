namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// Which events a search returns.
    /// </summary>
    public enum SearchMethod
    {
        /// <summary>
        /// Every event, completed or not.
        /// </summary>
        All,
        UnCompletedOnly,
        CompletedOnly,
        UnCompletedModifiedAndCreatedOnly
    }
}

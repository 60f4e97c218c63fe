namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// A lookup list that an entry field completes typed values from.
    /// </summary>
    public interface IAutoCompleteList
    {
        /// <summary>
        /// Completes a typed prefix to the first matching value; false when none matches.
        /// </summary>
        bool AutoComplete(ref string value);
    }
}

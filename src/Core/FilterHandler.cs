using System;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// The filter providers of the filtered lists.
    /// </summary>
    public static class FilterHandler
    {
        /// <summary>
        /// Whether the item's text starts with the filter's text, ignoring case.
        /// </summary>
        public static bool StartsWith(object item, object filter)
        {
            return Convert.ToString(item).StartsWith(Convert.ToString(filter), StringComparison.OrdinalIgnoreCase);
        }
    }
}

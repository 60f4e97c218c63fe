namespace QuateRio.Mobile.Core.Controls
{
    public static class QuantityEngine
    {
        /// <summary>
        /// Formats a quantity with its unit, such as "30 in"; "" when there is no value.
        /// </summary>
        public static string Format(double? value, string unit)
        {
            if (!value.HasValue)
            {
                return string.Empty;
            }
            return (value.Value + " " + unit).TrimEnd();
        }
    }
}

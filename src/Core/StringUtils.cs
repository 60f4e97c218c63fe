namespace QuateRio.Mobile.Core
{
    public static class StringUtils
    {
        /// <summary>
        /// Gets the file name of a device path: the part after its last '\'.
        /// </summary>
        public static string GetFileNameFromPath(string path)
        {
            return path.Substring(path.LastIndexOf('\\') + 1);
        }
    }
}

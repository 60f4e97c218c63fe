using System.Configuration;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// The settings of the running program, from the appSettings of its configuration file.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Gets the value of a setting, such as Database or SignsAttachmentsDir.
        /// </summary>
        public static string GetSetting(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }
    }
}

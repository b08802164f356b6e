 using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Current version of the Google Play Games Unity plugin.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// Integer form of the plugin version, kept alongside the dotted string.
        /// </summary>
        public const int VersionInt = 2320;
        public const String VersionString = "0.9.10";
        public const long MinGmsCoreVersionCode = 6111000;
    }
}

/*
 * Gives typed access to three per-user string settings, each read and written by key through the
 * ApplicationSettingsBase indexer.
 */
using System.Configuration;

namespace HTTPWebCallApplication.Properties
{
    /// <summary>
    /// User-scoped settings that the main window loads at start and saves on close.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance, wrapped by Synchronized so that reads and writes from several
        /// threads are serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Each key string must match its property name; the indexer throws for a name it does not
        /// know.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string username
        {
            get { return (string)this["username"]; }
            set { this["username"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string url
        {
            get { return (string)this["url"]; }
            set { this["url"] = value; }
        }

        /// <summary>
        /// Unlike the other two settings, which start empty, this one starts as "ov2500".
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("ov2500")]
        public string omnivista
        {
            get { return (string)this["omnivista"]; }
            set { this["omnivista"] = value; }
        }
    }
}

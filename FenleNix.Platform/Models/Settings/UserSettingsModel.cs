/*
 * One user option, stored as a key with its text value.
 */
namespace FenleNix.Platform.Models.Settings
{
    public class UserSettingsModel
    {
        public string OptionKey { get; set; }
        public string OptionText { get; set; }
    }
}

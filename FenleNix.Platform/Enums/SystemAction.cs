/*
 * Names a single system action, ViewedOptions, whose value is zero.
 */
namespace FenleNix.Platform.Enums
{
    public enum SystemAction
    {
        ViewedOptions
    }
}

/*
 * Lists the six management sections, from Storage (0) to System (5).
 */
namespace FenleNix.Platform.Enums
{
    public enum ManagementSection
    {
        Storage,
        Lockers,
        Security,
        Templates,
        Audit,
        System
    }
}

/*
 * Names a single audit action, ViewedUserAudit, whose value is zero.
 */
namespace FenleNix.Platform.Enums
{
    public enum AuditAction
    {
        ViewedUserAudit
    }
}

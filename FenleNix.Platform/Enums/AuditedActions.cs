/*
 * Groups audited action names into four enums by subject: user sessions, records, folders and
 * lockers. Each enum numbers its members from zero in declaration order, so inserting a member
 * mid-list shifts the value of every later member.
 */
namespace FenleNix.Platform.Enums
{
    public enum User
    {
        UserLoginSuccessful,
        UserLoginFailed,
        UserLogout,
        UserPerformedAuditSearch,
        UserPasswordExpired,
    }

    public enum Record
    {
        /// <summary>
        /// Values run from DocumentCreated = 0 to RecordRestored = 13.
        /// </summary>
        DocumentCreated,
        DocumentModified,
        DocumentViewed,
        DocumentDownload,
        RecordDeleted,
        RecordRecycled,
        DocumentCheckoutUndo,
        DocumentCheckedOut,
        DocumentCheckedIn,
        DocumentIndexAdded,
        DocumentIndexDeleted,
        DocumentIndexModified,
        DocumentStatusSet,
        RecordRestored
    }

    public enum Folder
    {
        FolderCreated,
        FolderModified,
        FolderDeleted,
        FolderOpened,
        FolderRecycled,
        FolderCheckedOut,
        FolderCheckedIn,

        /// <summary>
        /// Numbering carries on past the blank line, so FolderIndexAdded is 7.
        /// </summary>
        FolderIndexAdded,
        FolderIndexDeleted,
        FolderIndexModified,
        FolderRestored,
        FolderMoved
    }

    public enum Locker
    {
        LockerCreated,
        LockerModified,
        LockerDeleted,
        LockerRecycled,
        LockerDefaultLabelAdded
    }
}

/*
 * Lists security actions for users, groups, rights and cabinets.
 */
namespace FenleNix.Platform.Enums
{
    public enum SecurityAction
    {
        AddedUser,
        ModifiedUser,
        DeletedUser,

        AddedGroup,
        ModifiedGroupInformation,
        DeletedGroup,

        /// <summary>
        /// The explicit 7 means no member has value 6, and the members after it run from 8 to 14.
        /// </summary>
        AddedUsersToGroup = 7,
        ModifiedUsersInGroup,
        
        AddedRightsForUser,
        ModifiedRightsForUser,
        DeletedRightsForUser,

        RemovedUserFromCabinet,
        AddedUserToCabinet,
        SetUserRightsForCabinet
    }
}

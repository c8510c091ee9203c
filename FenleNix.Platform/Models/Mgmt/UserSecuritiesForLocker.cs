/*
 * One user's security assignment for a locker, named by security number and name, with separate
 * view, edit, create and delete flags plus AlternateSwitch.
 */
namespace FenleNix.Platform.Models.Mgmt
{
    public class UserSecuritiesForLocker
    {
        public int LockerID { get; set; }
        public int SecurityNumber { get; set; }
        public string Name { get; set; }
        public int UserID { get; set; }
        public bool AllowView { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowCreate { get; set; }
        public bool AllowDelete { get; set; }
        public bool AlternateSwitch { get; set; }
    }
}

namespace FenleNix.Platform.Models.Mgmt
{
    /// <summary>
    /// This model is just a collection of users who do not have a security assignment for a given locker.
    /// </summary>
    public class UsersWithSecurityForLocker
    {
        /// <summary>
        /// Holds users with no security assignment for the locker, despite the class name.
        /// </summary>
        public int UserID { get; set; }
        public string Username { get; set; }
    }
}

/*
 * Holds what an authorization step returns for one user: signature, session values, account and
 * user identifiers, license class, and whether the password has expired.
 */
namespace FenleNix.Platform.Models
{
    public class AuthorizationModel
    {
        public string Signature { get; set; }
        public string SessionVariable { get; set; }
        public string SessionVariableShare { get; set; }
        public string AccountID { get; set; }
        public int UserID { get; set; }
        public int LicenseClass { get; set; }
        public bool PasswordHasExpired { get; set;}
    }
}

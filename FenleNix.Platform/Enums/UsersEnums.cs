/*
 * Wraps the license class enum as a nested type, used as UsersEnums.LicenseClassEnum.
 */
namespace FenleNix.Platform.Enums
{
    public class UsersEnums
    {
        public UsersEnums()
        {

        }


        /// <summary>
        /// None is zero, the default for an unset field.
        /// </summary>
        public enum LicenseClassEnum
        {
            None,
            Named,
            NamedViewOnly,
            Concurrent,
            ConcurrentViewOnly
        }
    }
}

namespace FenleNix.Platform.Models.Mgmt
{
    /// <summary>
    /// This is used for checking password policies with the custom policies that are set up inside SQL MS database.
    /// </summary>
    public class PolicyModel
    {
        public enum PoliciesEnum
        {
            /// <summary>
            /// These numbers are the policy keys; PolicyValue arrives as a string, so a caller must
            /// parse it.
            /// </summary>
            MinPasswordLength =0,
            MinLowerCase=1,
            MinUpperCase=2,
            MinNumbers=3,
            MinSpecialCharacters=4,
            AtLeastNOfTheCases=5,
            PasswordExpiresEveryNDays=6
        
        }
        
       /// <summary>
       /// Matched by name rather than by the enum's int value.
       /// </summary>
       public string PolicyName { get; set; }
       public string PolicyValue { get; set; }

    }
}

/*
 * Rates password strength with two independent nested classes, while stdSecurity itself declares
 * no members of its own. PasswordEvaluator counts digits, uppercase, lowercase and other
 * characters once in its constructor, and derives a 0 to 5 score and a pass/fail test from those
 * counts. PasswordStrengthChecker keeps no state: each GetPasswordStrength call recomputes a point
 * total from length and character classes, then maps it to a band. The rules differ, so the same
 * password can rate differently: "abcdefgh" is Medium for the evaluator but Weak for the checker.
 */
#region "Using"
    using FenleNix.Platform.Models;
    using FenleNix.Platform.Models.Common;
    using FenleNix.Platform.Models.Reports;
    using FenleNix.Platform.Models.Settings;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime.Serialization.Json;
#endregion

namespace FenleNix.Platform
{
    public class stdSecurity
    {
        public class PasswordEvaluator
        {
            #region "Properties"
            public enum PasswordScore
            {
                Blank = 0,
                VeryWeak = 1,
                Weak = 2,
                Medium = 3,
                Strong = 4,
                VeryStrong = 5
            }
            /// <summary>
            /// Holds the trimmed input, so Length and the counts ignore leading and trailing
            /// whitespace, but inner spaces are counted as special characters.
            /// </summary>
            public string Password { get; private set; }

            public int Length { get; private set; }
            public int TotalNumberChars { get; private set; }

            public bool ContainsNumberChars
            {
                get
                {
                    return (TotalNumberChars > 0);
                }
            }
            public int TotalUppercaseChars { get; private set; }
            public bool ContainsUppercaseChars
            {
                get
                {
                    return (TotalUppercaseChars > 0);
                }
            }
            public int TotalLowercaseChars { get; private set; }
            public bool ContainsLowercaseChars
            {
                get
                {
                    return (TotalLowercaseChars > 0);
                }
            }
            public int TotalSpecialChars { get; private set; }
            public bool ContainsSpecialChars
            {
                get
                {
                    return (TotalSpecialChars > 0);
                }
            }
            #endregion

            #region "Functions"

            public PasswordScore GetScore()
            {
                // Starts at 1, so any password of at least four characters is at least VeryWeak,
                // and lowercase letters add nothing. Example: "Abcdefg1" has length 8, one
                // uppercase letter and one digit, giving 1+1+1+1+1 = 5, VeryStrong.
                int intScore = 1;
                if (Length < 4)
                {
                    return PasswordScore.Blank;
                }

                if (Length >= 6)
                {
                    intScore += 1;
                }

                if (Length >= 8)
                {
                    intScore += 1;
                }

                if (ContainsUppercaseChars)
                {
                    intScore += 1;
                }

                if (ContainsNumberChars)
                {
                    intScore += 1;
                }

                if (ContainsSpecialChars)
                {
                    intScore += 1;
                }

                // Six points are reachable when the length is 8 or more and uppercase, digit and
                // special characters are all present, so the total is capped to stay inside the
                // enum the cast below needs.
                if (intScore > 5)
                {
                    intScore = 5;
                }

                return (PasswordScore)intScore;
            }
            public PasswordEvaluator(string password)
            {
                // Trimming happens before any counting; a null argument throws
                // NullReferenceException here.
                Password = password.Trim();
                Length = Password.Length;
                foreach (char c in Password)
                {
                    int code = c;
                    // These ranges are the ASCII codes for 0-9, A-Z and a-z. Anything else,
                    // including accented letters, falls into the special count, so the four totals
                    // always add up to Length.
                    if (code >= 48 && code <= 57)
                    {
                        TotalNumberChars += 1;
                    }
                    else if (code >= 65 && code <= 90)
                    {
                        TotalUppercaseChars += 1;
                    }
                    else if (code >= 97 && code <= 122)
                    {
                        TotalLowercaseChars += 1;
                    }
                    else
                    {
                        TotalSpecialChars += 1;
                    }
                }
            }

            /// <summary>
            /// Demands at least three special, three lowercase and three uppercase characters, so
            /// the shortest passing password has nine characters, for example "ABCdef!@#"; digits
            /// are neither required nor counted.
            /// </summary>
            public bool StrongEnough()
            {
                if (Length < 4)
                {
                    return false;
                }

                if (!ContainsLowercaseChars && !ContainsUppercaseChars)
                {
                    return false;
                }

                if (TotalSpecialChars < 3)
                {
                    return false;
                }

                if (TotalLowercaseChars < 3)
                {
                    return false;
                }

                if (TotalUppercaseChars < 3)
                {
                    return false;
                }

                return true;
            }
            #endregion
        }

        /// <summary>
        /// Holds no state, and its PasswordScore is a separate type from
        /// PasswordEvaluator.PasswordScore despite the identical names and values, so converting
        /// between them needs a cast.
        /// </summary>
        public class PasswordStrengthChecker
        {
            #region "Properties"
                public enum PasswordScore
                {
                    Blank = 0,
                    VeryWeak = 1,
                    Weak = 2,
                    Medium = 3,
                    Strong = 4,
                    VeryStrong = 5
                }
            #endregion

            #region "Functions"

            /// <summary>
            /// Sums five capped parts. Length gives up to 60, and lowercase, uppercase, digit and
            /// symbol presence give up to 10 each, so the maximum is 100; a null password scores 0.
            /// </summary>
            private int GeneratePasswordScore(string password)
            {
                if (password == null)
                {
                    return 0;
                }

                int totalScore = 0;

                // score based on length
                int lengthScore = GetLengthScore(password);

                int lowerScore = GetLowerScore(password);
                int upperScore = GetUpperScore(password);
                int digitsScore = GetDigitScore(password);
                int symbolScore = GetSymbolScore(password);

                // the total score is the sum of the various category scores
                totalScore = lengthScore + lowerScore + upperScore + digitsScore + symbolScore;
                return totalScore;
            }

            private int GetLengthScore(string password)
            {
                // up to sixty points for letting your passwords be 10 chars and up
                return Math.Min(10, password.Length) * 6;
            }

            /// <summary>
            /// A class is counted as the drop in length after its characters are removed; one match
            /// earns 5 and two or more earn the full 10, and the upper and digit scores below work
            /// the same way.
            /// </summary>
            private int GetLowerScore(string password)
            {
                // up to ten points for mixing lower case
                int lowerCount = password.Length - Regex.Replace(password, "[a-z]", "").Length;
                return Math.Min(2, lowerCount) * 5;
            }

            private int GetUpperScore(string password)
            {
                // up to ten points for mixing upper case
                int upperCount = password.Length - Regex.Replace(password, "[A-Z]", "").Length;
                return Math.Min(2, upperCount) * 5;
            }

            private int GetDigitScore(string password)
            {
                // up to ten points for mixing in numbers
                int digitCount = password.Length - Regex.Replace(password, "[0-9]", "").Length;
                return Math.Min(2, digitCount) * 5;
            }

            /// <summary>
            /// Symbols are whatever is left after ASCII letters and digits are removed, so spaces
            /// and non-ASCII letters count here.
            /// </summary>
            private int GetSymbolScore(string password)
            {
                // up to ten points for mixing in symbols
                int symbolCount = Regex.Replace(password, "[a-zA-Z0-9]", "").Length;
                return Math.Min(2, symbolCount) * 5;
            }

            /// <summary>
            /// Checks run in order and the first match wins. "passwo" in any case gives VeryWeak
            /// even for a long password; then length 3 or less gives Blank and under 6 gives
            /// VeryWeak; only after that do the point bands apply.
            /// </summary>
            public PasswordScore GetPasswordStrength(string password)
            {
                int intPasswordStrength = GeneratePasswordScore(password);

                if (password.ToLower().Contains("passwo"))
                {
                    return PasswordScore.VeryWeak;
                }

                if (password.Length <= 3)
                {
                    return PasswordScore.Blank;
                }

                if (password.Length < 6)
                {
                    return PasswordScore.VeryWeak;
                }

                // Example: "abcdef12" scores 48 for length, 10 for lowercase and 10 for digits, 68
                // in all, which is Medium; "Ab1!Ab1!Ab" reaches the full 100 and is VeryStrong.
                if (intPasswordStrength < 50)
                {
                    return PasswordScore.VeryWeak;
                }
                else if (intPasswordStrength < 60)
                {
                    return PasswordScore.Weak;
                }
                else if (intPasswordStrength < 80)
                {
                    return PasswordScore.Medium;
                }
                else if (intPasswordStrength < 100)
                {
                    return PasswordScore.Strong;
                }
                else
                {
                    return PasswordScore.VeryStrong;
                }
            }
            #endregion
        }  
    }
}

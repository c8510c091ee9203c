/*
 * One trace entry in a flow item's history: when it happened, what was done, an optional note and
 * who did it. Two read-only helpers format the time stamp and the creator's initials for display.
 */
using FenleNix.Platform.Enums;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace FenleNix.Platform.Models.FlowProc
{
    public class FlowProcTrackingItem
    {
        public int FlowProcItemTraceID { get; set; }

        public int FlowItemID { get; set; }
        public int DocumentID { get; set; }

        public DateTime DateTimeStamp { get; set; }

        public string TraceDescription { get; set; }

        public int CreatedByID { get; set; }
        
        public string CreatedByUserName { get; set; }
        public string NoteBody { get; set; }

        public string CreatedByFullName { get; set; }

        /// <summary>
        /// The AM/PM designator comes from the current culture, so 14:05 shows as "2:05 PM" under
        /// an English culture.
        /// </summary>
        public string CreatedOnDisplay { get { return DateTimeStamp.ToString("MM/dd/yyyy h:mm tt"); } }

        /// <summary>
        /// Builds a two-letter badge from the full name, or a single letter from the user name,
        /// with "UN" as the fallback.
        /// </summary>
        public string FirstAndLastInitial
        {
            get
            {
                try
                {
                    // The full name takes precedence, and the user name is used only when the full
                    // name is null or white space; for example, user name " bob " gives "B".
                    if (String.IsNullOrWhiteSpace(CreatedByFullName))
                    {
                        if (String.IsNullOrWhiteSpace(this.CreatedByUserName))
                            return "UN";

                        return this.CreatedByUserName.Trim().Substring(0, 1).ToUpper();
                    }
                    else
                    {
                        string FirstChar;
                        string SecondChar;
                        if (CreatedByFullName.Trim().Contains(" "))
                        {
                            FirstChar = this.CreatedByFullName.Trim().Substring(0, 1).ToUpper();
                            // Takes the first letter and the letter right after the first space,
                            // so "john doe" gives "JD" and "john paul doe" gives "JP".
                            SecondChar = this.CreatedByFullName.Trim().Substring(this.CreatedByFullName.Trim().IndexOf(" ") + 1, 1).ToUpper();
                            return String.Format("{0}{1}", FirstChar, SecondChar);
                        }
                        else
                        {
                            // A single word gives its first and last letters, so "admin" gives
                            // "AN" and "x" gives "XX".
                            FirstChar = this.CreatedByFullName.Trim().Substring(0, 1).ToUpper();
                            // Takes the last character of the single word.
                            SecondChar = this.CreatedByFullName.Trim().Substring(this.CreatedByFullName.Trim().Length - 1, 1).ToUpper();
                            return String.Format("{0}{1}", FirstChar, SecondChar);
                        }
                    }
                }
                catch (Exception)
                {
                    return "UN";
                }
            }
        }
    }
}

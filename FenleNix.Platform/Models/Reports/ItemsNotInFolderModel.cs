using System.Collections.Generic;

namespace FenleNix.Platform.Models.Reports
{
    /// <summary>
    /// This model is used for getting all Cabinet Folders by the top-level folder (instead of the blueprint) for top-level
    /// folders with specific blueprints, and the value is filled or empty.  For example a Cabinet Applicant will have two
    /// folders Phoenix/8552 and Phoenix/9556.  A good example -- what's the Application ID of folder Phoenix/9556 ???
    /// This is accessible in the Filer desktop app.
    /// </summary>
    public class ItemsNotInFolderModel
    {
        /// <summary>
        /// The SearchTerms are matched against index values within the cabinet given by CabineID.
        /// </summary>
        public string FilterName { get; set; }
        public int CabineID { get; set; }
        public List<string> SearchTerms { get; set; }
    }
}

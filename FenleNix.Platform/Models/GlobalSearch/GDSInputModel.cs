/*
 * Collects the filters for a global document search: cabinet, user, security and category ID
 * lists, a document status with its users, created and modified date ranges, a name filter with a
 * contains or starts-with switch, and a full-text value. The constructor sets up the defaults, and
 * SetItems replaces every filter in a single call.
 */
using System;
using System.Collections.Generic;

namespace FenleNix.Platform.Models.GlobalSearch
{
    public class GDSInputModel
    {
        /// <summary>
        /// DocumentStatusUsers and DocumentFTS stay null and DocumentStatus stays 0, so a fresh
        /// object serializes those as null, null and 0, while the other five lists serialize as [].
        /// </summary>
        public GDSInputModel()
        {
            this.InCabinets = new List<int>();
            this.CreatedByUsers = new List<int>();
            this.ModifiedByUsers = new List<int>();
            this.InSecurities = new List<int>();
            this.InCategories = new List<int>();

            // A null bound leaves that end of the date range open; these lines only restate the
            // default.
            this.CreatedOnStartsWith = null;
            this.CreatedOnEndsWith = null;
            this.ModifiedOnStartsWith = null;
            this.ModifiedOnEndsWith = null;
            this.DocumentName = "";
            this.NameContains = true; //New Items should start off with 'Contains' versus 'Starts With' even though the underlying database the default in Filer is 'Starts With'
        }

        public List<int> InCabinets { get; set; }
        public List<int> CreatedByUsers { get; set; }
        public List<int> ModifiedByUsers { get; set; }
        public List<int> InSecurities { get; set; }
        public List<int> InCategories { get; set; }
        public Int32 DocumentStatus { get; set; }
        public List<int> DocumentStatusUsers { get; set; }
        public DateTime? CreatedOnStartsWith { get; set; }
        public DateTime? CreatedOnEndsWith { get; set; }
        public DateTime? ModifiedOnStartsWith { get; set; }
        public DateTime? ModifiedOnEndsWith { get; set; }
        public string DocumentName { get; set; }
        public bool NameContains { get; set; }
        public string DocumentFTS { get; set; }




        /// <summary>
        /// Stores the caller's list instances without copying them, so later changes to those lists
        /// show up here, and a null argument replaces the empty list from the constructor. The
        /// parameter order differs from the property order, with InSecurities and InCategories
        /// last.
        /// </summary>
        public void SetItems(List<int> InCabinets, List<int> CreatedByUsers, List<int> ModifiedByUsers, DateTime? CreatedOnStartsWith, DateTime? CreatedOnEndsWith, DateTime? ModifiedOnStartsWith, DateTime? ModifiedOnEndsWith, string DocumentName, bool NameContains, string DocumentFTS, int DocumentStatus, List<int> DocumentStatusUsers, List<int> InSecurities, List<int> InCategories)
        {
            this.InCabinets = InCabinets;
            this.CreatedByUsers = CreatedByUsers;
            this.ModifiedByUsers = ModifiedByUsers;
            this.CreatedOnStartsWith = CreatedOnStartsWith;
            this.CreatedOnEndsWith = CreatedOnEndsWith;
            this.ModifiedOnStartsWith = ModifiedOnStartsWith;
            this.ModifiedOnEndsWith = ModifiedOnEndsWith;
            this.DocumentName = DocumentName;
            this.NameContains = NameContains;
            this.DocumentFTS = DocumentFTS;
            this.DocumentStatus = DocumentStatus;
            this.DocumentStatusUsers = DocumentStatusUsers;
            this.InSecurities = InSecurities;
            this.InCategories = InCategories;
        }

    }
}

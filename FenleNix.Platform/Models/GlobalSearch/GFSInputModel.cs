/*
 * Collects the filters for a global folder search: cabinet, user and security ID lists, created
 * and modified date ranges, and the folder labels to match. The constructor starts every list
 * empty and every date bound null, and SetItems overwrites all of them in one call.
 */
using System;
using System.Collections.Generic;

namespace FenleNix.Platform.Models.GlobalSearch
{
    public class GFSInputModel
    {
        public GFSInputModel()
        {
            this.InCabinets = new List<int>();
            this.CreatedByUsers = new List<int>();
            this.ModifiedByUsers = new List<int>();
            this.InSecurities = new List<int>();

            this.CreatedOnStartsWith = null;
            this.CreatedOnEndsWith = null;
            this.ModifiedOnStartsWith = null;
            this.ModifiedOnEndsWith = null;

            // The list starts empty rather than null, so it can be enumerated without a null check
            // until SetItems stores something else.
            this.FolderIndexesToSearch = new List<FolderLabelModel>();

        }

        public List<int> InCabinets { get; set; }
        public List<int> CreatedByUsers { get; set; }
        public List<int> ModifiedByUsers { get; set; }
        public List<int> InSecurities { get; set; }
        public DateTime? CreatedOnStartsWith { get; set; }
        public DateTime? CreatedOnEndsWith { get; set; }
        public DateTime? ModifiedOnStartsWith { get; set; }
        public DateTime? ModifiedOnEndsWith { get; set; }
        public List<FolderLabelModel> FolderIndexesToSearch { get; set; }



        /// <summary>
        /// Keeps the references passed in, not copies, so passing null for a list leaves that
        /// property null; InSecurities comes last here even though it is declared before the dates.
        /// </summary>
        public void SetItems(List<int> InCabinets, List<int> CreatedByUsers, List<int> ModifiedByUsers, DateTime? CreatedOnStartsWith, DateTime? CreatedOnEndsWith, DateTime? ModifiedOnStartsWith, DateTime? ModifiedOnEndsWith, List<FolderLabelModel> FolderIndexesToSearch, List<int> InSecurities)
        {
            this.InCabinets = InCabinets;
            this.CreatedByUsers = CreatedByUsers;
            this.ModifiedByUsers = ModifiedByUsers;
            this.CreatedOnStartsWith = CreatedOnStartsWith;
            this.CreatedOnEndsWith = CreatedOnEndsWith;
            this.ModifiedOnStartsWith = ModifiedOnStartsWith;
            this.ModifiedOnEndsWith = ModifiedOnEndsWith;
            this.FolderIndexesToSearch = FolderIndexesToSearch;
            this.InSecurities = InSecurities;
        }

    }
}

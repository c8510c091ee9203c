using System;

namespace FenleNix.Platform.Models
{
    /// <summary>
    /// This is the object that stores the search filters for a full-text-search.
    /// These are the items that will appear in the Filter ToolStrip/Ribbon
    /// 
    /// [ Search In Cabinet:  XYZ ] [ New Folder Index contains:  123 ] [ Document's Index Contains: ACB ]     [ by ] [ 9/3015 8:00 PM  ]
    /// </summary>
    public class FullTextSearchFilterItem
    {
        /// <summary>
        /// Builds the chip text shown in the filter strip; FilterIntValue never appears in it, only
        /// the trimmed FilterStringValue does.
        /// </summary>
        public string Summary 
        { 
            get 
            {
                string Sum = "";

                // A null FilterStringValue throws here for the three known types; any other enum
                // value yields an empty summary without touching it.
                switch (TheFilderType)
                {
                    case FilterByType.SearchInCabinet:
                        Sum = String.Format("In Cabinet: {0}", FilterStringValue.Trim()); break;
                    case FilterByType.FolderIndexContains:
                        Sum = String.Format("In Folder: {0}", FilterStringValue.Trim()); break;
                    case FilterByType.DocumentIndexContains:
                        Sum = String.Format("Document Name: {0}", FilterStringValue.Trim()); break;

                    default:
                        Sum = ""; break;
                }
                    

                return Sum;
            }
        }
        public string FilterStringValue { get; set; }
        public int FilterIntValue { get; set; }

        public FilterByType TheFilderType { get; set; }

        /// <summary>
        /// The order fixes the underlying ints 0, 1 and 2, so reordering changes any value stored
        /// or sent as a number.
        /// </summary>
        public enum FilterByType
        {
            SearchInCabinet,
            FolderIndexContains,
            DocumentIndexContains
        }

    }
}

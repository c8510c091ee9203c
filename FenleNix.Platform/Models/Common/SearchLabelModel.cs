/*
 * Describes one search label criterion: the name and value, a FolderLabelFieldType, an optional
 * date range, and an exact-match flag.
 */
using FenleNix.Platform.Enums;
using System;

namespace FenleNix.Platform.Models.Common
{
    public class SearchLabelModel
    {
        public string LabelName { get; set; }
        public string LabelValue { get; set; }
        public FolderLabelFieldType IndexType { get; set; }
        public DateTime? DateTimeStartLabelValue { get; set; }
        public DateTime? DateTimeEndLabelValue { get; set; }
        public bool ExactValueMatch { get; set; }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace FenleNix.Platform.Models.SharedItems
{
    /// <summary>
    /// This class is used for creating a new share from the share outbound portal.  It is given a list of documents that should be shared
    /// from the portal.
    /// </summary>
    public class NewSharedToItemModel
    {
        /// <summary>
        /// Each document listed here is shared with every address in ToEmails.
        /// </summary>
        public List<RecordModel> DocMdls { get; set; }
        public List<string> ToEmails { get; set; }
    }
}

/*
 * Holds creator and modifier user IDs and optional timestamps; the IDs default to 0 and the dates
 * to null.
 */
using System;

namespace FenleNix.Platform.Models.Common
{
    public class ImpersonationModel
    {
        public int ImpersonatedCreatedByID { get; set; }
        public int ImpersonatedModifiedByID { get; set; }
        public DateTime? ImpersonatedCreatedOn { get; set; }
        public DateTime? ImpersonatedModifiedOn { get; set; }
    }
}

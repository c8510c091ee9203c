using FenleNix.Platform.Enums;
using FenleNix.Platform.Models.FlowProc;

namespace FenleNix.Platform.Models.SignalR
{
    /// <summary>
    /// This model is used with the SignalR functionality of Filer.  This class is relayed to all connected clients to relay changes
    /// so they can be immediate shown in the client without refreshing.
    /// </summary>
    public class FlowProcNotification
    {
        /// <summary>
        /// Carries the full item, so clients can update without fetching it again.
        /// </summary>
        public FlowProcItemModel FlowProcItem { get; set; }

    }
}

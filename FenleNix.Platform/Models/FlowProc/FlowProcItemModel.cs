/*
 * Describes one item moving through a flow process, which is a folder or a document as WFItemType
 * says. It carries the locker, folder and document identifiers, who sent it and who holds it now,
 * the send and touch times, the full folder or document model with its labels, and the list of
 * trace entries.
 */
using System;
using System.Collections.ObjectModel;

namespace FenleNix.Platform.Models.FlowProc
{
    public class FlowProcItemModel
    {
        /// <summary>
        /// The values are fixed at 0 and 1, and with Newtonsoft's default settings the enum is
        /// written to JSON as those numbers, so renumbering it changes the wire format.
        /// </summary>
        public enum FlowProcItemType
        {
            Folder = 0,
            Document = 1
        }

        public int FlowItemID { get; set; }
        public FlowProcItemType WFItemType { get; set; }
        public Int32 ItemStatus { get; set; }

        public string LockerName { get; set; }
        public Int32 LockerID { get; set; }
        
        public string FolderName { get; set; }
        public string FirstFolderLabel { get; set; }
        public int FolderID { get; set; }

        public string DocumentName { get; set; }
        public Int32 DocumentID { get; set; }

        public string DocExtension { get; set; }

        public Int32 FromUserID { get; set; }
        public string FromUser { get; set; }

        public Int32 CurrentlyWithID { get; set; }
        public bool CurrentlyWithGroup { get; set; }
		public string CurrentlyWith { get; set; }
        
        public DateTime DateSent { get; set; }

        public int TouchedCounter { get; set; }
        public DateTime TouchedLast { get; set; }

        public RecordModel DocumentMdl { get; set; }
        public ObservableCollection<RecordLabelModel> DocumentLabelsMdl { get; set; }

        public FolderModel FolderMdl { get; set; }
        public ObservableCollection<FolderLabelModel> FolderLabelsMdl { get; set; }

        public ObservableCollection<FlowProcTrackingItem> FlowProcTraceMdl { get; set; }
    }
}

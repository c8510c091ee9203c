/*
 * A target a flow item can be sent to, typed as a user, group or rule.
 */
using FenleNix.Platform.Enums;
using Newtonsoft.Json;
using System;
namespace FenleNix.Platform.Models.FlowProc
{
    public class FlowProcSendToItem
    {
        public enum FlowProcSendToItemTypeEnum
        {
            User = 0,
            Group = 1,
            Rule = 2,
        }
       
		public string DisplayName { get; set; }
		public string Name { get; set; }
		public Int32 ItemID { get; set; }
		public FlowProcSendToItemTypeEnum ItemType { get; set; }
        /// <summary>
        /// Get-only and derived from ItemType, so Rule gives 2; Newtonsoft writes it out but skips
        /// it when reading JSON back.
        /// </summary>
        public Int32 ItemTypeAsInt { get { return (Int32)ItemType; } }
	}
}

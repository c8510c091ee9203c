/*
 * Describes a batch of folders by vault, locker, lookup label and security name, with each folder
 * given as its list of index entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace FenleNix.Platform.Models.FXLinq
{
    public class InjestFolderDataModel
    {
        public string VaultName { get; set; }
        public string LockerName { get; set; }
        public string LookupOnLabelName { get; set; }
        public string SecurityName { get; set; }

        public List<FoldersToInjestModel> Folders { get; set; }
    }
}

/*
 * Holds the list of index name, type and value entries for one folder.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace FenleNix.Platform.Models.FXLinq
{
    public class FoldersToInjestModel
    {
        public List<InjestFolderIndexModel> FolderIndexes { get; set; }
    }
}

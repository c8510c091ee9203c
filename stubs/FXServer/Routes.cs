// Stand-in for the FX server: every route FenleNix.Platform calls, each answering in the shape its
// client method reads, from the seed or from what was sent.
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FXServer
{
    public partial class FxStore
    {
        void MapRoutes()
        {
            // ---- users and sessions ----
            On("POST", "user/AuthenticateUser", rq =>
            {
                string auth = rq.Ctx.Request.Headers.Authorization.ToString();
                string[] p = (auth.StartsWith(Scheme + " ") ? auth.Substring(Scheme.Length + 1) : "").Split("_F_X_");
                var user = p.Length == 4 ? All("Users").FirstOrDefault(u => Same((string)u["AccountID"], p[0]) && Same((string)u["Username"], p[1]) && (string)u["Password"] == p[2]) : null;
                if (user == null) throw new Bad("The user name, password or account ID is not valid.");
                string token = Guid.NewGuid().ToString("N");
                sessions[token] = user;
                T("Audit").Add(new JObject
                {
                    ["UserID"] = user["UserID"], ["Action"] = "Login", ["AuditType"] = 3, ["Username"] = user["Username"], ["FullName"] = user["FullName"],
                    ["LockerID"] = 0, ["FolderID"] = 0, ["DocumentID"] = 0, ["TimeStamp"] = DateTime.Now, ["DeviceID"] = p[3],
                });
                return new JObject { ["Signature"] = token, ["SessionVariable"] = p[3], ["AccountID"] = user["AccountID"], ["UserID"] = user["UserID"], ["LicenseClass"] = user["LicenseClass"], ["PasswordHasExpired"] = false };
            });
            On("DELETE", "user/Logout", rq => sessions.Remove(rq.Ctx.Request.Headers.Authorization.ToString().Substring(Scheme.Length + 1)));

            // ---- lockers (file cabinets) ----
            On("GET", "locker/", rq => Arr(rq.User["Lockers"].Select(id => Find("Lockers", "LockerID", (int)id)).Where(l => l != null)));
            On("GET", "locker/GetAllLockers", rq => T("Lockers"));
            On("GET", "locker/GetLocker", rq => One("Lockers", "LockerID", rq.I("LockerID")));
            On("GET", "locker/GetDefaultLockerMetaData", rq => Arr(LockerDefs(rq.I("LockerID"))));
            On("PUT", "locker/GetDefaultLockerMetaDataMany", rq => Arr(rq.Body.SelectMany(id => LockerDefs((int)id))));
            On("POST", "locker/", rq =>
            {
                int id = Add("Lockers", "LockerID", new JObject { ["LockerName"] = rq.Body["LockerMdl"]?["LockerName"] });
                SetLockerLabels(id, rq.Body["LockerLabels"]);
                ((JArray)rq.User["Lockers"]).Add(id);
                return id;
            });
            On("PUT", "locker/EditLocker", rq =>
            {
                var locker = One("Lockers", "LockerID", (int)rq.Body["LockerMdl"]["LockerID"]);
                locker["LockerName"] = rq.Body["LockerMdl"]["LockerName"];
                if (rq.Body["LockerLabels"] is JArray labels) SetLockerLabels((int)locker["LockerID"], labels);
                return true;
            });
            On("DELETE", "locker/", rq =>
            {
                int id = rq.I("LockerID");
                Remove("Lockers", "LockerID", id);
                foreach (var l in LockerDefs(id).ToList()) l.Remove();
                foreach (var u in All("Users")) u["Lockers"].FirstOrDefault(x => (int)x == id)?.Remove();
                return true;
            });

            // ---- folders ----
            On("GET", "folder/", rq => Arr(SearchFolders(rq).Select(f => FolderOut(f, rq.S("UserDefinedColumns")))));
            On("GET", "folder/GetFolder", rq => FolderOut(Folder(rq.I("LockerID"), rq.I("FolderID")), rq.S("UserDefinedColumns")));
            On("GET", "folder/GetFolderIndexData", rq => FolderLabels(Folder(rq.I("LockerID"), rq.I("FolderID"))));
            On("GET", "folder/GetMultipleFoldersIndexes", rq => Arr(JArray.Parse(rq.S("FolderIDs") ?? "[]").SelectMany(id => FolderLabels(Folder(rq.I("LockerID"), (int)id)))));
            On("GET", "folder/GetAllFolderIDs", rq => Arr(Folders(rq.I("LockerID")).Select(f => f["FolderID"])));
            On("GET", "folder/GetFolderByTextValue", rq => FolderByLabel(rq, -1));
            On("GET", "folder/GetFolderByLabelValue", rq => FolderByLabel(rq, rq.I("IndexDataType")));
            On("GET", "folder/GetFolderIndexPickList", rq => Arr(All("PickLists").Where(p => (int)p["LockerID"] == rq.I("LockerID") && Same((string)p["FolderLabelName"], rq.S("LabelName")))));
            On("POST", "folder/AddFolderIndex", rq =>
            {
                int lockerId = (int)rq.Body["LockerID"];
                string name = (string)rq.Body["Name"];
                var def = LockerDefs(lockerId).FirstOrDefault(d => Same((string)d["Name"], name));
                if (def == null)
                    Add("LockerLabels", "FolderIndexID", def = new JObject { ["LockerID"] = lockerId, ["Name"] = name, ["DataType"] = rq.Body["DataType"], ["SortOrder"] = LockerDefs(lockerId).Count() + 1 });
                if ((int?)rq.Body["FolderID"] > 0) Folder(lockerId, (int)rq.Body["FolderID"])["Labels"][name] = ValueOf(rq.Body);
                return def["FolderIndexID"];
            });
            On("POST", "folder/CreateFolder", rq =>
            {
                var sent = rq.Body["FolderMdl"];
                var labels = FolderLabelValues(rq.Body["FolderIndexes"]);
                return Add("Folders", "FolderID", new JObject
                {
                    ["LockerID"] = sent["LockerID"], ["FolderName"] = (string)sent["FolderName"] ?? labels.Properties().FirstOrDefault()?.Value,
                    ["SecurityNumber"] = sent["SecurityNumber"], ["CreatedOn"] = DateTime.Now, ["CreatedBy"] = rq.User["Username"], ["IsDeleted"] = false, ["Labels"] = labels,
                });
            });
            On("PUT", "folder/EditFolder", rq =>
            {
                var sent = rq.Body["FolderMdl"];
                var f = Folder((int)sent["LockerID"], (int)sent["FolderID"]);
                f["FolderName"] = sent["FolderName"] ?? f["FolderName"];
                f["SecurityNumber"] = sent["SecurityNumber"];
                f["ModifiedOn"] = DateTime.Now;
                f["ModifiedBy"] = rq.User["Username"];
                ((JObject)f["Labels"]).Merge(FolderLabelValues(rq.Body["FolderIndexes"]));
                return true;
            });
            On("PUT", "folder/SetFolderSecurities", rq =>
            {
                foreach (var a in rq.Body) One("Folders", "FolderID", (int)a["FolderID"])["SecurityNumber"] = a["SecurityID"];
                return true;
            });
            On("PUT", "folder/SetFolderStatus", rq => SetStatus(One("Folders", "FolderID", rq.I("FolderID")), rq));
            On("DELETE", "Folder/RecycleFolder", rq => (Folder(rq.I("LockerID"), rq.I("FolderID"))["IsDeleted"] = true) != null);
            On("DELETE", "Folder/RestoreFolder", rq => (Folder(rq.I("LockerID"), rq.I("FolderID"))["IsDeleted"] = false) != null);
            On("DELETE", "Folder/DeleteFolder", rq =>
            {
                Folder(rq.I("LockerID"), rq.I("FolderID")).Remove();
                foreach (var d in All("Documents").Where(d => (int)d["FolderID"] == rq.I("FolderID")).ToList()) d.Remove();
                return true;
            });
            On("PUT", "folder/CopyMoveFolder", rq =>
            {
                var f = Folder(rq.I("SourceLockerID"), rq.I("SourceFolderID"));
                int to = rq.I("DestinationLockerID");
                var docs = All("Documents").Where(d => (int)d["FolderID"] == (int)f["FolderID"]).ToList();
                if (rq.B("IsMove"))
                {
                    f["LockerID"] = to;
                    docs.ForEach(d => d["LockerID"] = to);
                    return f["FolderID"];
                }
                var copy = (JObject)f.DeepClone();
                copy["LockerID"] = to;
                int id = Add("Folders", "FolderID", copy);
                foreach (var d in docs) CopyDocument(d, to, id);
                return id;
            });
            On("PUT", "folder/CombineFolders", rq =>
            {
                int master = (int)rq.Body["MasterFolderID"];
                Folder((int)rq.Body["LockerID"], master);
                foreach (int slave in rq.Body["SlaveFolderIDs"].Select(x => (int)x))
                {
                    foreach (var d in All("Documents").Where(d => (int)d["FolderID"] == slave)) d["FolderID"] = master;
                    Folder((int)rq.Body["LockerID"], slave).Remove();
                }
                return true;
            });
            On("POST", "folder/ImportFolders", rq =>
            {
                int lockerId = rq.I("LockerID");
                One("Lockers", "LockerID", lockerId);
                var matchup = JArray.Parse(rq.Form["MatchupDefinition"].ToString());
                var lines = Encoding.UTF8.GetString(rq.File()).Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim() != "").Skip(rq.B("TopRowIsHeader") ? 1 : 0);
                foreach (var line in lines)
                {
                    string[] cells = line.Split(line.Contains('\t') ? '\t' : ',');
                    var labels = new JObject();
                    foreach (var m in matchup)
                        if ((int)m["ColumnNumber"] < cells.Length) labels[(string)m["LabelName"]] = cells[(int)m["ColumnNumber"]].Trim();
                    Add("Folders", "FolderID", new JObject { ["LockerID"] = lockerId, ["FolderName"] = labels.Properties().FirstOrDefault()?.Value, ["CreatedOn"] = DateTime.Now, ["CreatedBy"] = rq.User["Username"], ["SecurityNumber"] = 1, ["IsDeleted"] = false, ["Labels"] = labels });
                }
                return true;
            });

            // ---- subfolders ----
            On("POST", "subfolder/AddSubFolder", rq =>
            {
                var s = (JObject)rq.Body;
                Folder((int)s["LockerID"], (int)s["FolderID"]);
                Add("SubFolders", "SubFolderID", s);
                return s;
            });
            On("GET", "subfolder/GetSubFolders", rq => SubFolderTree(rq.I("FolderID"), 0));

            // ---- documents ----
            On("GET", "document/", rq =>
            {
                int shown = rq.I("ShowDeletedDocuments"), parent = rq.I("ParentID"), category = rq.I("CategoryID");
                var docs = All("Documents").Where(d => (int)d["LockerID"] == rq.I("LockerID") && (int)d["FolderID"] == rq.I("FolderID")
                    && (shown == 2 || ((bool?)d["IsDeleted"] ?? false) == (shown == 1)) && Has((string)d["Name"], rq.S("FilterText"))
                    && (category == 0 || (int)d["CategoryID"] == category) && (parent == 0 || (int?)d["ParentID"] == parent));
                switch (rq.I("SortDocumentsOn"))
                {
                    case 1: docs = docs.OrderByDescending(d => (string)d["Name"], StringComparer.OrdinalIgnoreCase); break;
                    case 2: docs = docs.OrderBy(d => (DateTime)d["CreatedOn"]); break;
                    case 3: docs = docs.OrderByDescending(d => (DateTime)d["CreatedOn"]); break;
                    default: docs = docs.OrderBy(d => (string)d["Name"], StringComparer.OrdinalIgnoreCase); break;
                }
                return Arr(docs.Take(rq.I("LimitDocsReturned") > 0 ? rq.I("LimitDocsReturned") : 1000).Select(d => DocOut(d, rq)));
            });
            On("GET", "document/GetDocument", rq => DocOut(One("Documents", "DocumentID", rq.I("DocumentID")), rq));
            On("GET", "document/GetDocumentIndexData", rq => DocLabels(Document(rq.I("LockerID"), rq.I("DocumentID"))));
            On("POST", "document/AddDocumentIndex", rq =>
            {
                var labels = (JArray)One("Documents", "DocumentID", (int)rq.Body["DocumentID"])["Labels"];
                labels.FirstOrDefault(l => Same((string)l["Name"], (string)rq.Body["Name"]))?.Remove();
                labels.Add(StoredLabels(new JArray(rq.Body))[0]);
                return labels.Count;
            });
            On("PUT", "Document/SetDocumentInformation", rq =>
            {
                var d = One("Documents", "DocumentID", rq.I("DocumentID"));
                d["Name"] = rq.S("DocumentName");
                d["CategoryID"] = rq.I("CategoryID");
                d["SecurityNumber"] = rq.I("SecurityNumber");
                d["Labels"] = StoredLabels(rq.Body);
                return true;
            });
            On("POST", "Document/SetDocumentFTS", rq => (Document(rq.I("LockerID"), rq.I("DocumentID"))["FTS"] = rq.Text) != null);
            On("PUT", "Document/SetDocumentAttributes", rq =>
            {
                foreach (var a in rq.Body)
                {
                    var d = One("Documents", "DocumentID", (int)a["DocumentID"]);
                    d["CategoryID"] = a["CategoryID"];
                    d["SecurityNumber"] = a["SecurityID"];
                }
                return true;
            });
            On("PUT", "Document/SetDocumentSubFolder", rq => (One("Documents", "DocumentID", rq.I("DocumentID"))["SubFolderID"] = rq.I("SubFolderID")) != null);
            On("PUT", "Document/SetDocumentStatus", rq => SetStatus(One("Documents", "DocumentID", rq.I("DocumentID")), rq));
            On("PUT", "Document/ClearDocumentParent", rq =>
            {
                foreach (var id in rq.Body) One("Documents", "DocumentID", (int)id)["ParentID"] = 0;
                return true;
            });
            On("PUT", "Document/SetDocumentParent", rq =>
            {
                One("Documents", "DocumentID", rq.I("TargetDocumentID"));
                One("Documents", "DocumentID", rq.I("SourceDocumentID"))["ParentID"] = rq.I("TargetDocumentID");
                return true;
            });
            On("DELETE", "Document/RecycleDocument", rq => (Document(rq.I("LockerID"), rq.I("DocumentID"))["IsDeleted"] = true) != null);
            On("DELETE", "Document/RestoreDocument", rq => (Document(rq.I("LockerID"), rq.I("DocumentID"))["IsDeleted"] = false) != null);
            On("DELETE", "Document/DeleteDocument", rq =>
            {
                Document(rq.I("LockerID"), rq.I("DocumentID")).Remove();
                return true;
            });
            On("POST", "document/CopyDocuments", rq =>
            {
                int lockerId = rq.I("DestinationLockerID"), folderId = rq.I("DestinationFolderID");
                Folder(lockerId, folderId);
                foreach (var sent in rq.Body)
                {
                    var d = One("Documents", "DocumentID", (int)sent["DocumentID"]);
                    if (rq.B("IsCut")) { d["LockerID"] = lockerId; d["FolderID"] = folderId; }
                    else CopyDocument(d, lockerId, folderId);
                }
                return true;
            });
            On("POST", "document/GetDocumentIDsByName", rq => Arr(All("Documents").Where(d => Same((string)d["Name"], (string)rq.Body["Name"]) && !((bool?)d["IsDeleted"] ?? false)
                && ((int?)rq.Body["FolderID"] is null or 0 || (int)d["FolderID"] == (int)rq.Body["FolderID"])).Select(d => d["DocumentID"])));
            On("PUT", "document/UndoRecordEdit", rq =>
            {
                var d = One("Documents", "DocumentID", rq.I("DocumentID"));
                var last = All("Versions").Where(v => (int)v["DocumentID"] == rq.I("DocumentID")).OrderBy(v => (int)v["VersionNumber"]).LastOrDefault()
                    ?? throw new Bad("This document has no edit to undo.");
                d["Data"] = last["Data"];
                last.Remove();
                return true;
            });
            On("GET", "document/GetCheckedOutDocuments", rq => Arr(CheckedOut(rq).Select(d => DocOut(d, rq))));
            On("GET", "document/GetCountOfCheckedOutDocuments", rq => CheckedOut(rq).Count());
            On("GET", "document/GetDocumentTraceItems", rq => Arr(All("FlowTrace").Where(t => (int?)t["DocumentID"] == rq.I("DocumentID"))));
            On("GET", "download/", rq =>
            {
                var d = Document(rq.I("LockerID"), rq.I("DocumentID"));
                return d["Data"] != null ? Data(d) : throw new Bad($"The file of document {d["DocumentID"]} is missing from storage.");
            });
            On("GET", "download/DownloadDocVersion", rq => Data(All("Versions").FirstOrDefault(v => (int)v["VersionID"] == rq.I("VersionID") && (int)v["DocumentID"] == rq.I("DocumentID")) ?? throw new Bad("No such version.")));
            On("GET", "preview/GetPreviewInformation", rq =>
            {
                byte[] data = Data(Document(rq.I("LockerID"), rq.I("DocumentID")));
                return new JObject { ["PageCount"] = Encoding.UTF8.GetString(data).Split('\f').Length, ["FileSize"] = data.Length };
            });
            On("GET", "preview/GetPagePreview", rq =>
            {
                string[] pages = Encoding.UTF8.GetString(Data(Document(rq.I("LockerID"), rq.I("DocumentID")))).Split('\f');
                if (rq.I("PageNumber") < 1 || rq.I("PageNumber") > pages.Length) throw new Bad("No such page.");
                return Encoding.UTF8.GetBytes(pages[rq.I("PageNumber") - 1]);
            });
            On("POST", "upload/", rq =>
            {
                int lockerId = rq.I("LockerID"), folderId = rq.I("FolderID");
                Folder(lockerId, folderId);
                string file = rq.S("NameOfFile");
                byte[] data = rq.File();
                int id = Add("Documents", "DocumentID", new JObject
                {
                    ["LockerID"] = lockerId, ["FolderID"] = folderId, ["ParentID"] = rq.I("ParentID"), ["CategoryID"] = rq.I("CategoryID"), ["SecurityNumber"] = rq.I("SecurityNumber"), ["TemplateID"] = rq.I("TemplateID"),
                    ["Name"] = rq.S("DocumentName"), ["DocExtension"] = Path.GetExtension(file).TrimStart('.'), ["CreatedByName"] = rq.User["Username"], ["CreatedOn"] = DateTime.Now,
                    ["ModifiedByName"] = rq.User["Username"], ["ModifiedOn"] = DateTime.Now, ["IsDeleted"] = false, ["Labels"] = StoredLabels(JToken.Parse(rq.Form["DocIndexes"].ToString())), ["Data"] = Convert.ToBase64String(data),
                });
                return new JObject { ["Name"] = file, ["Path"] = "", ["Size"] = data.Length, ["LockerID"] = lockerId, ["FolderID"] = folderId, ["DocumentID"] = id, ["NewDocumentID"] = id, ["Extension"] = Path.GetExtension(file).TrimStart('.') };
            });
            On("POST", "upload/SaveRecordEdit", rq =>
            {
                var d = Document(rq.I("LockerID"), rq.I("DocumentID"));
                int number = All("Versions").Where(v => (int)v["DocumentID"] == rq.I("DocumentID")).Select(v => (int)v["VersionNumber"]).DefaultIfEmpty(0).Max() + 1;
                Add("Versions", "VersionID", new JObject { ["DocumentID"] = d["DocumentID"], ["VersionNumber"] = number, ["CreatedBy"] = rq.Me, ["CreatedByUserName"] = rq.User["Username"], ["CreatedByFullName"] = rq.User["FullName"], ["CreatedOn"] = DateTime.Now, ["Data"] = d["Data"] });
                d["Data"] = Convert.ToBase64String(rq.File());
                d["ModifiedOn"] = DateTime.Now;
                d["ModifiedByName"] = rq.User["Username"];
                return true;
            });

            // ---- versions ----
            On("GET", "Version/GetDocumentVersions", rq => Arr(All("Versions").Where(v => (int)v["DocumentID"] == rq.I("DocumentID")).Select(v => Without(v, "Data"))));
            On("DELETE", "Version/DeleteDocumentVersion", rq => Remove("Versions", "VersionID", rq.I("VersionID")));
            On("GET", "Version/GetGlobalVersioning", rq => T("GlobalVersioning")[0]["IsEnabled"]);
            On("PUT", "Version/SetGlobalVersioning", rq => (T("GlobalVersioning")[0]["IsEnabled"] = rq.B("IsGlobalVersioningEnabled")) != null);

            // ---- categories ----
            On("GET", "Category/GetCategories", rq => Arr(All("Categories").Where(c => (int)c["LockerID"] == rq.I("LockerID"))));
            On("POST", "Category/AddCategory", rq => Add("Categories", "CategoryID", new JObject { ["LockerID"] = rq.I("LockerID"), ["Name"] = rq.S("CategoryName") }));
            On("PUT", "Category/EditCategory", rq => (One("Categories", "CategoryID", rq.I("CategoryID"))["Name"] = rq.S("CategoryName")) != null);
            On("DELETE", "Category/DeleteCategory", rq => Remove("Categories", "CategoryID", rq.I("CategoryID")));

            // ---- comments ----
            On("GET", "Comment/GetCommentGlobalOptions", rq => T("CommentOptions")[0]);
            On("POST", "Comment/SetCommentGlobalOptions", rq => (T("CommentOptions")[0] = rq.Body) != null);
            On("GET", "Comment/GetComment", rq => One("Comments", "CommentID", rq.I("CommentID")));
            On("GET", "Comment/GetComments", rq => Arr(All("Comments").Where(c => (int)c["FolderID"] == rq.I("FolderID") && (int)c["DocumentID"] == rq.I("DocumentID") && !(bool)c["IsDeleted"]).Select(c =>
            {
                var o = (JObject)c.DeepClone();
                if (!rq.B("GetEntireComment") && ((string)o["Comment"]).Length > 50) o["Comment"] = ((string)o["Comment"]).Substring(0, 50);
                return o;
            })));
            On("POST", "Comment/AddComment", rq =>
            {
                var c = (JObject)rq.Body;
                c["CreatedByID"] = rq.Me;
                c["CreatedByUsername"] = rq.User["Username"];
                c["CreatedByFullname"] = rq.User["FullName"];
                c["CreatedOn"] = DateTime.Now;
                c["IsDeleted"] = false;
                return Add("Comments", "CommentID", c);
            });
            On("PUT", "Comment/EditComment", rq =>
            {
                rq.Body["ModifiedByID"] = rq.Me;
                rq.Body["ModifiedOn"] = DateTime.Now;
                return Replace("Comments", "CommentID", rq.Body);
            });
            On("POST", "Comment/RecycleComment", rq =>
            {
                var c = One("Comments", "CommentID", rq.I("CommentID"));
                c["IsDeleted"] = true;
                c["DeletedByID"] = rq.Me;
                c["DeletedOn"] = DateTime.Now;
                return true;
            });
            On("PUT", "Comment/RestoreComment", rq => (One("Comments", "CommentID", rq.I("CommentID"))["IsDeleted"] = false) != null);
            On("PUT", "Comment/RestoreComments", rq =>
            {
                foreach (var c in All("Comments").Where(c => (int)c["FolderID"] == rq.I("FolderID"))) c["IsDeleted"] = false;
                return true;
            });
            On("DELETE", "Comment/DeleteComment", rq => Remove("Comments", "CommentID", rq.I("CommentID")));

            // ---- contacts ----
            On("GET", "contact/GetContact", rq => All("Contacts").FirstOrDefault(c => (int)c["UserID"] == rq.Me) ?? throw new Bad("You have no contact card."));
            On("GET", "contact/GetContacts", rq => Arr(All("Contacts").Where(c => !((bool?)c["IsFlaggedDeleted"] ?? false))));
            On("POST", "contact/AddContact", rq =>
            {
                if ((int?)rq.Body["UserID"] is null or 0) rq.Body["UserID"] = rq.Me;
                Add("Contacts", "ContactID", (JObject)rq.Body);
                return rq.Body;
            });
            On("PUT", "contact/EditContact", rq => Replace("Contacts", "ContactID", rq.Body));
            On("DELETE", "contact/", rq => Remove("Contacts", "ContactID", rq.I("ContactID")));

            // ---- flow processes ----
            On("GET", "FlowProc/GetFlowProcItems", rq => Arr(All("FlowItems").Where(i => (bool)i["CurrentlyWithGroup"]
                ? rq.User["Groups"].Any(g => (int)g == (int)i["CurrentlyWithID"]) : (int)i["CurrentlyWithID"] == rq.Me)));
            On("GET", "FlowProc/GetFlowProcsItemEligibleRecall", rq => Arr(All("FlowItems").Where(i => (int)i["FromUserID"] == rq.Me && (int)i["TouchedCounter"] == 0)));
            On("GET", "FlowProc/GetFlowProcItemsUsrMgmt", rq => Arr(All("FlowItems").Where(i => (int)i["CurrentlyWithID"] == rq.I("SearchID") && (bool)i["CurrentlyWithGroup"] == rq.B("IsSearchIDAGroup")
                && (DateTime)i["DateSent"] >= DateTime.Now.AddDays(-rq.I("SearchDaysBack")))));
            On("GET", "FlowProc/GetFlowProcTraceItems", rq => Arr(All("FlowTrace").Where(t => (int)t["FlowItemID"] == rq.I("FlowItemID"))));
            On("GET", "FlowProc/GetFlowProcSendToItems", rq => Arr(
                All("Users").Select(u => new JObject { ["DisplayName"] = u["FullName"], ["Name"] = u["UserID"].ToString(), ["ItemType"] = 0 }).Concat(
                All("Groups").Select(g => new JObject { ["DisplayName"] = g["GroupName"], ["Name"] = g["GroupID"].ToString(), ["ItemType"] = 1 }))));
            On("PUT", "FlowProc/SetFlowProcItemStatus", rq =>
            {
                var i = One("FlowItems", "FlowItemID", rq.I("FlowItemID"));
                i["ItemStatus"] = rq.I("ItemStatus");
                Trace(rq, i, "Status set to " + rq.I("ItemStatus"), null);
                return true;
            });
            On("PUT", "FlowProc/ClaimFlowProcItem", rq => Route(rq, One("FlowItems", "FlowItemID", (int)rq.Body["FlowItemID"]), rq.Me, false, "Claimed", null));
            On("PUT", "FlowProc/RecallFlowProcItem", rq =>
            {
                var i = One("FlowItems", "FlowItemID", rq.I("FlowItemID"));
                if ((int)i["FromUserID"] != rq.Me) throw new Bad("Only the sender can recall this item.");
                return Route(rq, i, rq.Me, false, "Recalled", null);
            });
            On("PUT", "FlowProc/MoveRoutedItem", rq => Route(rq, One("FlowItems", "FlowItemID", rq.I("FlowItemID")), rq.I("MoveToID"), rq.B("IsMoveToIDAGroup"), "Moved", (string)rq.Body));
            On("POST", "FlowProc/AddRoutedItem", rq =>
            {
                var f = Folder(rq.I("LockerID"), rq.I("FolderID"));
                var d = rq.I("DocumentID") > 0 ? One("Documents", "DocumentID", rq.I("DocumentID")) : null;
                var item = new JObject
                {
                    ["WFItemType"] = d == null ? 0 : 1, ["ItemStatus"] = 0, ["LockerID"] = f["LockerID"], ["LockerName"] = Find("Lockers", "LockerID", (int)f["LockerID"])?["LockerName"],
                    ["FolderID"] = f["FolderID"], ["FolderName"] = f["FolderName"], ["DocumentID"] = rq.I("DocumentID"), ["DocumentName"] = d?["Name"], ["DocExtension"] = d?["DocExtension"],
                    ["FromUserID"] = rq.Me, ["FromUser"] = rq.User["Username"], ["DateSent"] = DateTime.Now, ["TouchedCounter"] = 0,
                };
                int id = Add("FlowItems", "FlowItemID", item);
                Trace(rq, item, "Sent to " + SendTo(item, rq.I("CurrentlyWithID"), rq.I("CurrentlyWithType") == 1), (string)rq.Body);
                return id;
            });

            // ---- groups ----
            On("GET", "group/", rq => T("Groups"));
            On("GET", "group/GetGroup", rq => One("Groups", "GroupID", rq.I("GroupID")));
            On("GET", "group/GetUsersInGroup", rq => Arr(All("Users").Where(u => u["Groups"].Any(g => (int)g == rq.I("GroupID"))).Select(UserOut)));
            On("POST", "group/", rq =>
            {
                rq.Body["CreatedOn"] = DateTime.Now;
                rq.Body["CreatedByUserID"] = rq.Me;
                return Add("Groups", "GroupID", (JObject)rq.Body);
            });
            On("PUT", "group/EditGroup", rq =>
            {
                int id = (int)rq.Body["GroupModelInformation"]["GroupID"];
                Replace("Groups", "GroupID", rq.Body["GroupModelInformation"]);
                if (rq.Body["UsersToAdd"] is JArray users)
                {
                    foreach (var u in All("Users")) u["Groups"].FirstOrDefault(g => (int)g == id)?.Remove();
                    AddToGroup(id, users);
                }
                return true;
            });
            On("POST", "group/AddUsersToUserGroupList", rq => AddToGroup((int)rq.Body["GroupModelInformation"]["GroupID"], rq.Body["UsersToAdd"]));
            On("DELETE", "group/", rq =>
            {
                foreach (var u in All("Users")) u["Groups"].FirstOrDefault(g => (int)g == rq.I("GroupID"))?.Remove();
                return Remove("Groups", "GroupID", rq.I("GroupID"));
            });

            // ---- securities and policies ----
            On("GET", "Security/", rq => Arr(All("Securities").Select(s => Without(s, "CreateUsers", "EditUsers"))));
            On("GET", "Security/GetSecuritiesWithCreateRights", rq => Arr(All("Securities").Where(s => s["CreateUsers"].Any(u => (int)u == rq.Me)).Select(s => Without(s, "CreateUsers", "EditUsers"))));
            On("GET", "Security/GetSecuritiesWithEditRights", rq => Arr(All("Securities").Where(s => s["EditUsers"].Any(u => (int)u == rq.Me)).Select(s => Without(s, "CreateUsers", "EditUsers"))));
            On("POST", "Security/", rq => Add("Securities", "SecurityNumber", new JObject { ["Name"] = rq.Body["Name"], ["CreateUsers"] = new JArray(rq.Me), ["EditUsers"] = new JArray(rq.Me) }) > 0);
            On("PUT", "Security/", rq => Replace("Securities", "SecurityNumber", rq.Body));
            On("DELETE", "Security/", rq => Remove("Securities", "SecurityNumber", rq.I("SecurityNumber")));
            On("GET", "policy/GetPolicies", rq => T("Policies"));
            On("GET", "policy/GetPolicy", rq => All("Policies").FirstOrDefault(p => (string)p["PolicyName"] == rq.S("PolicyName")) ?? throw new Bad("No policy " + rq.S("PolicyName") + " is set."));
            On("PUT", "policy/SetPolicies", rq =>
            {
                foreach (JObject p in rq.Body)
                {
                    All("Policies").FirstOrDefault(x => (string)x["PolicyName"] == (string)p["PolicyName"])?.Remove();
                    T("Policies").Add(p);
                }
                return true;
            });

            // ---- audit ----
            On("GET", "audit/GetAuditLoginsAnyUserForSuperUsrSearch", rq => Arr(All("Audit").Where(a => (string)a["Action"] == "Login" && (DateTime)a["TimeStamp"] >= DateTime.Now.AddDays(-rq.I("DaysBack")))));
            On("GET", "audit/GetAuditForUser", rq => Arr(All("Audit").Where(a => (int)a["UserID"] == rq.I("UserID"))));
            On("POST", "audit/SearchAudit", rq =>
            {
                var s = rq.Body;
                int size = Math.Max(1, rq.I("PageSize"));
                return Arr(All("Audit").Where(a => (DateTime)a["TimeStamp"] >= (DateTime)s["From"] && (DateTime)a["TimeStamp"] <= (DateTime)s["To"]
                    && (int)a["AuditType"] == (int)s["ActionType"] && (string.IsNullOrEmpty((string)s["Action"]) || Same((string)a["Action"], (string)s["Action"]))
                    && ((int)s["SearchFor"] == 1 || (int)a["UserID"] == ((int?)s["UserModel"]?["UserID"] ?? rq.Me))).Skip((Math.Max(1, rq.I("PageNumber")) - 1) * size).Take(size));
            });
            On("POST", "audit/SuperUserSearchAduit", rq =>
            {
                DateTime from = DateTime.Parse(rq.S("DateRangeBegin")), to = DateTime.Parse(rq.S("DateRangeEnd"));
                var items = rq.Body as JArray ?? new JArray();
                return Arr(All("Audit").Where(a => (DateTime)a["TimeStamp"] >= from && (DateTime)a["TimeStamp"] <= to
                    && (items.Count == 0 || items.Any(i => Same((string)a[(string)i["FilterBy"] ?? ""], (string)i["FilterValue"])))));
            });

            // ---- global search and reports ----
            On("PUT", "search/GetGlobalFolderSearch", rq =>
            {
                var s = rq.Body;
                var found = All("Folders").Where(f => !(bool)f["IsDeleted"] && InList(s["InCabinets"], f["LockerID"], rq.User["Lockers"]) && InList(s["InSecurities"], f["SecurityNumber"])
                    && InRange((DateTime)f["CreatedOn"], s["CreatedOnStartsWith"], s["CreatedOnEndsWith"])
                    && (s["FolderIndexesToSearch"] ?? new JArray()).All(l => Has((string)f["Labels"]?[(string)l["Name"]], ValueOf(l)))).ToList();
                return new JObject
                {
                    ["Folders"] = Arr(found.Select(f => Display(FolderOut(f), new JObject { ["LockerName"] = Find("Lockers", "LockerID", (int)f["LockerID"])?["LockerName"], ["LockerID"] = f["LockerID"],
                        ["FolderID"] = f["FolderID"], ["CreatedOn"] = f["CreatedOn"], ["CreatedBy"] = f["CreatedBy"], ["SecurityName"] = SecurityName(f["SecurityNumber"]) }))),
                    ["Documents"] = new JArray(), ["TotalFoundFolders"] = found.Count, ["TotalFoundDocuments"] = 0,
                };
            });
            On("PUT", "search/GetGlobalDocumentSearch", rq =>
            {
                var s = rq.Body;
                string name = (string)s["DocumentName"] ?? "", fts = (string)s["DocumentFTS"] ?? "";
                var found = All("Documents").Where(d => !((bool?)d["IsDeleted"] ?? false) && InList(s["InCabinets"], d["LockerID"], rq.User["Lockers"]) && InList(s["InCategories"], d["CategoryID"])
                    && InList(s["InSecurities"], d["SecurityNumber"]) && InRange((DateTime)d["CreatedOn"], s["CreatedOnStartsWith"], s["CreatedOnEndsWith"])
                    && ((bool?)s["NameContains"] == true ? Has((string)d["Name"], name) : ((string)d["Name"]).StartsWith(name, StringComparison.OrdinalIgnoreCase))
                    && (fts == "" || Has((string)d["FTS"] ?? Encoding.UTF8.GetString(Data(d)), fts))).ToList();
                return new JObject
                {
                    ["Folders"] = new JArray(), ["TotalFoundFolders"] = 0, ["TotalFoundDocuments"] = found.Count,
                    ["Documents"] = Arr(found.Select(d => Display(FolderOut(One("Folders", "FolderID", (int)d["FolderID"])), new JObject
                    {
                        ["LockerName"] = Find("Lockers", "LockerID", (int)d["LockerID"])?["LockerName"], ["LockerID"] = d["LockerID"], ["FolderID"] = d["FolderID"], ["DocumentID"] = d["DocumentID"],
                        ["DocExtension"] = d["DocExtension"], ["FolderName"] = One("Folders", "FolderID", (int)d["FolderID"])["FolderName"], ["DocumentName"] = d["Name"], ["CreatedOn"] = d["CreatedOn"],
                        ["CreatedBy"] = d["CreatedByName"], ["CategoryName"] = Find("Categories", "CategoryID", (int)d["CategoryID"])?["Name"], ["SecurityName"] = SecurityName(d["SecurityNumber"]), ["SizeBytes"] = Data(d).Length,
                    }))),
                };
            });
            On("PUT", "Reports/FindMissedItems", rq => Arr(Folders((int)rq.Body["LockerID"]).Where(f => rq.Body["DocumentSearchValues"].Any(v => !All("Documents").Any(d =>
                (int)d["FolderID"] == (int)f["FolderID"] && !((bool?)d["IsDeleted"] ?? false) && Has((string)d["Name"], (string)v)))).Select(f => FolderOut(f))));

            // ---- folder ingest ----
            On("POST", "linq/InjestData", rq =>
            {
                var s = rq.Body;
                var locker = All("Lockers").FirstOrDefault(l => Same((string)l["LockerName"], (string)s["LockerName"])) ?? throw new Bad("No cabinet named " + s["LockerName"] + ".");
                int security = (int?)All("Securities").FirstOrDefault(x => Same((string)x["Name"], (string)s["SecurityName"]))?["SecurityNumber"] ?? 1;
                foreach (var sent in s["Folders"] ?? new JArray())
                {
                    var labels = new JObject(sent["FolderIndexes"].Select(i => new JProperty((string)i["Name"], (string)i["LabelValue"])));
                    string key = (string)labels[(string)s["LookupOnLabelName"] ?? ""];
                    var f = Folders((int)locker["LockerID"]).FirstOrDefault(x => key != null && Same((string)x["Labels"]?[(string)s["LookupOnLabelName"]], key));
                    if (f != null) ((JObject)f["Labels"]).Merge(labels);
                    else Add("Folders", "FolderID", new JObject { ["LockerID"] = locker["LockerID"], ["FolderName"] = key ?? labels.Properties().FirstOrDefault()?.Value, ["CreatedOn"] = DateTime.Now, ["CreatedBy"] = rq.User["Username"], ["SecurityNumber"] = security, ["IsDeleted"] = false, ["Labels"] = labels });
                }
                return true;
            });

            // ---- user settings ----
            On("GET", "UserSettings/GetMissingItemFilters", rq => Arr(All("MissingItemFilters").Where(f => (int)f["UserID"] == rq.Me).Select(f => Without(f, "UserID"))));
            On("POST", "UserSettings/SetMissingItemFilters", rq =>
            {
                foreach (var f in All("MissingItemFilters").Where(f => (int)f["UserID"] == rq.Me).ToList()) f.Remove();
                foreach (JObject f in rq.Body) { f["UserID"] = rq.Me; T("MissingItemFilters").Add(f); }
                return true;
            });
            On("GET", "UserSettings/GetOption", rq => All("UserSettings").Where(o => (int)o["UserID"] == rq.Me && (string)o["OptionKey"] == rq.S("OptionKey")).Select(o => Without(o, "UserID")).FirstOrDefault());
            On("POST", "UserSettings/SetOption", rq =>
            {
                All("UserSettings").FirstOrDefault(o => (int)o["UserID"] == rq.Me && (string)o["OptionKey"] == (string)rq.Body["OptionKey"])?.Remove();
                rq.Body["UserID"] = rq.Me;
                T("UserSettings").Add(rq.Body);
                return true;
            });

            // ---- vaults and storage ----
            On("GET", "vault/GetAllVaults", rq => T("Vaults"));
            On("POST", "vault/AddVault", rq => Add("Vaults", "VaultID", new JObject { ["VaultName"] = rq.S("VaultName") }));
            On("PUT", "vault/EditVault", rq => (One("Vaults", "VaultID", rq.I("VaultID"))["VaultName"] = rq.S("VaultName")) != null);
            On("DELETE", "vault/DeleteVault", rq => Remove("Vaults", "VaultID", rq.I("VaultID")));
            On("GET", "storage/", rq => T("Storage"));
            On("POST", "storage/", rq => Add("Storage", "StorageID", (JObject)rq.Body) > 0);
            On("PUT", "storage/", rq => Replace("Storage", "StorageID", rq.Body));
            On("DELETE", "storage/", rq => Remove("Storage", "StorageID", rq.I("StorageID")));

            // ---- templates ----
            On("GET", "Template/GetAllTemplates", rq => Arr(All("Templates").Select(TemplateOut)));
            On("GET", "Template/GetTemplates", rq => Arr(All("Templates").Where(t => (int)t["TemplateID"] == rq.I("IncludeTemplateID")
                || ((int)t["LockerID"] == rq.I("LockerID") && (string.IsNullOrEmpty(rq.S("FileExtension")) || Same((string)t["FileExtension"], rq.S("FileExtension"))))).Select(TemplateOut)));
            On("GET", "Template/GetTemplatesCreate", rq => Arr(All("Templates").Where(t => (int)t["LockerID"] == rq.I("LockerID")).Select(TemplateOut)));
            On("GET", "Template/GetDefaultDocIndexTemplates", rq => TemplateLabels(One("Templates", "TemplateID", rq.I("DocumentTemplateID"))));
            On("GET", "Template/GetCreateEditTemplateModel", rq =>
            {
                var t = One("Templates", "TemplateID", rq.I("TemplateID"));
                return new JObject { ["TemplateMdl"] = TemplateOut(t), ["TemplateLabels"] = TemplateLabels(t) };
            });
            On("POST", "Template/", rq => Add("Templates", "TemplateID", TemplateIn(rq.Body, new JObject())));
            On("PUT", "Template/", rq => TemplateIn(rq.Body, One("Templates", "TemplateID", (int)rq.Body["TemplateMdl"]["TemplateID"])) != null);
            On("DELETE", "Template/", rq => Remove("Templates", "TemplateID", rq.I("TemplateID")));
            On("GET", "template/GetTemplateFile", rq => Data(One("Templates", "TemplateID", rq.I("TemplateID"))));
            On("POST", "template/SetTemplateFile", rq =>
            {
                var t = One("Templates", "TemplateID", rq.I("TemplateID"));
                t["Data"] = Convert.ToBase64String(rq.File());
                t["FileExtension"] = rq.S("FileExtension").TrimStart('.');
                return true;
            });
            On("GET", "template/GetDocumentIndexPickList", rq => Arr(All("TemplatePicks").Where(p => (int)p["TemplateID"] == rq.I("TemplateID") && Same((string)p["LabelName"], rq.S("LabelName")))));

            // ---- web forms: districts, and the hosted forms service's record route ----
            On("GET", "DistrictForms/GetDistricts", rq => Arr(All("Districts").Where(d => Has((string)d["Name"], rq.S("SearchValue")) && (string.IsNullOrEmpty(rq.S("StateAbbr")) || Same((string)d["State"], rq.S("StateAbbr"))))));
            On("GET", "DistrictForms/GetDistrictInfo", rq => One("DistrictInfo", "DistrictID", rq.I("DistrictID")));
            On("GET", "1.0/", rq =>
            {
                if (!rq.Ctx.Request.Headers.Authorization.ToString().StartsWith("Basic ")) throw new Bad("An API key is required.");
                int form = int.Parse(rq.Parts[2]), record = int.Parse(rq.Parts[4]);
                var r = All("FormRecords").FirstOrDefault(x => (int)x["FormID"] == form && (int)x["RecordID"] == record) ?? throw new Bad($"Form {form} has no record {record}.");
                return r.ToString(Formatting.None);
            });
        }

        // ---- helpers of the routes ----

        IEnumerable<JObject> Folders(int lockerId) => All("Folders").Where(f => (int)f["LockerID"] == lockerId && !(bool)f["IsDeleted"]);
        JObject Folder(int lockerId, int folderId) => All("Folders").FirstOrDefault(f => (int)f["FolderID"] == folderId && (int)f["LockerID"] == lockerId) ?? throw new Bad($"Cabinet {lockerId} has no folder {folderId}.");
        JObject Document(int lockerId, int documentId) => All("Documents").FirstOrDefault(d => (int)d["DocumentID"] == documentId && (int)d["LockerID"] == lockerId) ?? throw new Bad($"Cabinet {lockerId} has no document {documentId}.");

        /// <summary>The folder search: label values start with SearchingFor (contain it when
        /// IsContainsSearch), then the deleted flag, the date pair, label filters and paging.</summary>
        IEnumerable<JObject> SearchFolders(Rq rq)
        {
            string text = rq.S("SearchingFor") ?? "";
            bool contains = rq.B("IsContainsSearch");
            int shown = rq.I("ShowDeletedFolders");
            DateTime? start = Date(rq.S("SearchDateStart")), end = Date(rq.S("SearchDateEnd"));
            var folderLabels = JToken.Parse(rq.S("FolderIndexs") ?? "null") as JArray ?? new JArray();
            var docLabels = JToken.Parse(rq.S("DocumentIndexs") ?? "null") as JArray ?? new JArray();
            int size = Math.Max(1, rq.I("PageSize")), page = Math.Max(1, rq.I("PageNumber"));
            return All("Folders").Where(f => (int)f["LockerID"] == rq.I("LockerID") && (shown == 2 || (bool)f["IsDeleted"] == (shown == 1))
                && (text == "" || ((JObject)f["Labels"]).Properties().Select(p => (string)p.Value).Any(v => contains ? Has(v, text) : (v ?? "").StartsWith(text, StringComparison.OrdinalIgnoreCase)))
                && (start == null || end == null || ((DateTime)f["CreatedOn"] >= start && (DateTime)f["CreatedOn"] <= end))
                && folderLabels.All(s => LabelMatches((string)f["Labels"]?[(string)s["LabelName"]], s))
                && docLabels.All(s => All("Documents").Any(d => (int)d["FolderID"] == (int)f["FolderID"] && d["Labels"].Any(l => Same((string)l["Name"], (string)s["LabelName"]) && LabelMatches((string)l["Value"], s)))))
                .OrderBy(f => (int)f["FolderID"]).Skip((page - 1) * size).Take(size);
        }

        static bool LabelMatches(string value, JToken s)
        {
            if (s["DateTimeStartLabelValue"]?.Type == JTokenType.Date || s["DateTimeEndLabelValue"]?.Type == JTokenType.Date)
                return Date(value) is DateTime d && InRange(d, s["DateTimeStartLabelValue"], s["DateTimeEndLabelValue"]);
            return (bool?)s["ExactValueMatch"] == true ? Same(value, (string)s["LabelValue"]) : Has(value, (string)s["LabelValue"]);
        }

        static bool InRange(DateTime d, JToken from, JToken to) =>
            (from?.Type != JTokenType.Date || d >= (DateTime)from) && (to?.Type != JTokenType.Date || d <= (DateTime)to);

        static bool InList(JToken wanted, JToken value, JToken otherwise = null)
        {
            var list = wanted as JArray is { Count: > 0 } w ? w : otherwise;
            return list == null || list.Any(x => (int)x == ((int?)value ?? 0));
        }

        /// <summary>The label values a FolderLabelModel list sends, as stored text by name.</summary>
        static JObject FolderLabelValues(JToken sent) => new JObject((sent ?? new JArray()).Select(l => new JProperty((string)l["Name"], ValueOf(l))));

        object FolderByLabel(Rq rq, int dataType)
        {
            string name = rq.S("LabelName"), value = rq.S("LabelValue");
            var f = Folders(rq.I("LockerID")).FirstOrDefault(x =>
            {
                string v = (string)x["Labels"]?[name];
                if (dataType == 3) return Date(v) == Date(value);
                if (dataType is 1 or 2 or 4) return decimal.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var b) && a == b;
                return Same(v, value);
            });
            return (int?)f?["FolderID"] ?? 0;
        }

        void SetLockerLabels(int lockerId, JToken labels)
        {
            foreach (var l in LockerDefs(lockerId).ToList()) l.Remove();
            int order = 0;
            foreach (var l in labels ?? new JArray())
                Add("LockerLabels", "FolderIndexID", new JObject { ["LockerID"] = lockerId, ["Name"] = l["Name"], ["DataType"] = (int?)l["DataType"] ?? 0, ["SortOrder"] = ++order });
        }

        object SetStatus(JObject item, Rq rq)
        {
            item["StatusID"] = rq.I("StatusID");
            item["StatusUserID"] = rq.Me;
            return true;
        }

        IEnumerable<JObject> CheckedOut(Rq rq) => All("Documents").Where(d => ((int?)d["StatusID"] ?? 0) is 1 or 3 && (int?)d["StatusUserID"] == rq.Me);

        void CopyDocument(JObject d, int lockerId, int folderId)
        {
            var copy = (JObject)d.DeepClone();
            copy["LockerID"] = lockerId;
            copy["FolderID"] = folderId;
            Add("Documents", "DocumentID", copy);
        }

        JArray SubFolderTree(int folderId, int parentId) => Arr(All("SubFolders").Where(s => (int)s["FolderID"] == folderId && (int)s["ParentSubFolderID"] == parentId).Select(s =>
        {
            var o = (JObject)s.DeepClone();
            o["ChildSubFolders"] = SubFolderTree(folderId, (int)s["SubFolderID"]);
            return o;
        }));

        /// <summary>Moves a flow item to a user or group and writes its trace.</summary>
        bool Route(Rq rq, JObject item, int toId, bool toGroup, string what, string note)
        {
            string to = SendTo(item, toId, toGroup);
            item["TouchedCounter"] = (int)item["TouchedCounter"] + 1;
            item["TouchedLast"] = DateTime.Now;
            Trace(rq, item, what + " to " + to, note);
            return true;
        }

        /// <summary>Puts a flow item with a user or group; returns its name.</summary>
        string SendTo(JObject item, int toId, bool toGroup)
        {
            string to = (string)(toGroup ? One("Groups", "GroupID", toId)["GroupName"] : One("Users", "UserID", toId)["Username"]);
            item["CurrentlyWithID"] = toId;
            item["CurrentlyWithGroup"] = toGroup;
            item["CurrentlyWith"] = to;
            return to;
        }

        void Trace(Rq rq, JObject item, string description, string note) => Add("FlowTrace", "FlowProcItemTraceID", new JObject
        {
            ["FlowItemID"] = item["FlowItemID"], ["DocumentID"] = item["DocumentID"], ["DateTimeStamp"] = DateTime.Now, ["TraceDescription"] = description,
            ["CreatedByID"] = rq.Me, ["CreatedByUserName"] = rq.User["Username"], ["CreatedByFullName"] = rq.User["FullName"], ["NoteBody"] = note,
        });

        bool AddToGroup(int groupId, JToken users)
        {
            One("Groups", "GroupID", groupId);
            foreach (var u in users ?? new JArray())
            {
                var groups = (JArray)One("Users", "UserID", (int)u["UserID"])["Groups"];
                if (!groups.Any(g => (int)g == groupId)) groups.Add(groupId);
            }
            return true;
        }

        static JObject Without(JObject o, params string[] keys)
        {
            var c = (JObject)o.DeepClone();
            foreach (var k in keys) c.Remove(k);
            return c;
        }

        /// <summary>Copies a folder's first five label names and values into DisplayName/DisplayIndex.</summary>
        static JObject Display(JObject folderOut, JObject result)
        {
            for (int i = 1; i <= 5; i++)
            {
                result["DisplayName" + i] = folderOut["UserDefinedColumnName" + i];
                result["DisplayIndex" + i] = folderOut["UserDefinedColumnValue" + i];
            }
            return result;
        }

        static JObject TemplateOut(JObject t) => Without(t, "Data", "TemplateLabels");
        static JArray TemplateLabels(JObject t) => DocLabels(new JObject { ["TemplateID"] = t["TemplateID"], ["LockerID"] = t["LockerID"], ["FolderID"] = 0, ["Labels"] = t["TemplateLabels"] }, "TemplateID");

        JObject TemplateIn(JToken sent, JObject t)
        {
            foreach (var k in new[] { "LockerID", "Name", "FileExtension" }) t[k] = sent["TemplateMdl"]?[k];
            t["TemplateLabels"] = StoredLabels(sent["TemplateLabels"]);
            return t;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FenleNix.Platform;
using FenleNix.Platform.Enums;
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.ActionAnalysis;
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.Contact;
using FenleNix.Platform.Models.FlowProc;
using FenleNix.Platform.Models.Folder;
using FenleNix.Platform.Models.FXLinq;
using FenleNix.Platform.Models.GlobalSearch;
using FenleNix.Platform.Models.Mgmt;
using FenleNix.Platform.Models.Record;
using FenleNix.Platform.Models.Reports;
using FenleNix.Platform.Models.Settings;
using FenleNix.Platform.Models.WebTransferRequests;
using Xunit;

namespace FenleNix.Tests
{
    /// <summary>
    /// The library's jobs L2-L22, each through its calls in the order a caller makes them, against
    /// the FX stand-in.
    /// </summary>
    public class LibraryJobsTests : FxServerTest
    {
        /// <summary>
        /// Wraps the UTF-8 bytes in a stream positioned at zero, ready to upload. For example,
        /// "hello\fpage two" becomes 5 + 1 + 8 = 14 bytes, which is the size later checked in L5.
        /// </summary>
        static MemoryStream Text(string s) => new MemoryStream(Encoding.UTF8.GetBytes(s));
        /// <summary>
        /// A progress callback that ignores its done and total counts, for the upload and download
        /// calls that require one.
        /// </summary>
        static readonly Action<long, long> NoProgress = (done, total) => { };

        /// <summary>A label filter whose serializing waits until the other search's does too.</summary>
        class MeetingLabel : SearchLabelModel
        {
            /// <summary>
            /// Marked as ignored so that Newtonsoft never tries to serialize the barrier itself.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore] public Barrier Meet;
            /// <summary>
            /// Newtonsoft serializes public get-only properties, so reading this value during
            /// serialization blocks until the other search reaches the same point or 5000 ms pass.
            /// It yields false on timeout, so a missed meeting still lets the request go out rather
            /// than hang.
            /// </summary>
            public bool Met => Meet.SignalAndWait(5000);
        }

        /// <summary>
        /// Covers the cabinet (locker) lifecycle: reading the seeded cabinets and their default
        /// labels, then adding, renaming and deleting a cabinet that has a folder in it.
        /// </summary>
        [Fact]
        public async Task L2_FileCabinets()
        {
            var srv = await SignIn();
            var lockers = new stdLockers();
            Assert.Equal("Projects", (await lockers.GetLocker(srv, 2)).LockerName);
            Assert.Equal(3, (await lockers.GetAllLockers(srv)).Count);
            Assert.Equal(new[] { "Client Name", "Account No", "Opened", "Balance" }, (await lockers.GetDefaultLockerMetaData(srv, 1)).Select(l => l.Name));
            // Cabinets 2 and 3 together hold four default labels in the seed data, and the
            // combined call returns them as one flat list.
            Assert.Equal(4, (await lockers.GetDefaultLockerMetaDataMany(srv, new List<int> { 2, 3 })).Count);

            int id = await lockers.AddLocker(srv, new CreateOrEditLockerModel { LockerMdl = new LockerModel { LockerName = "Suppliers" }, LockerLabels = new List<FolderLabelModel> { new FolderLabelModel { Name = "Supplier" } } });
            Assert.Contains(await lockers.GetLockers(srv), l => l.LockerID == id && l.LockerName == "Suppliers");
            // The edit passes no LockerLabels, and the next assertion shows the cabinet's existing
            // label survives the rename.
            await lockers.EditLocker(srv, new CreateOrEditLockerModel { LockerMdl = new LockerModel { LockerID = id, LockerName = "Vendors" } });
            Assert.Equal("Vendors", (await lockers.GetLocker(srv, id)).LockerName);
            Assert.Equal("Supplier", Assert.Single(await lockers.GetDefaultLockerMetaData(srv, id)).Name);
            await new stdFolders().CreateFolder(srv, new FolderModel { LockerID = id, SecurityNumber = 1 }, new List<FolderLabelModel> { new FolderLabelModel { Name = "Supplier", DataType = 0, TextValue = "Oak Mill" } });
            await lockers.DeleteLocker(srv, id);
            Assert.DoesNotContain(await lockers.GetAllLockers(srv), l => l.LockerID == id);
            // A missing cabinet surfaces as a plain Exception whose message carries the server's
            // text, including the requested ID.
            Assert.Equal($"Lockers: no item with LockerID {id}.", (await Assert.ThrowsAsync<Exception>(() => lockers.GetLocker(srv, id))).Message);

            // A cabinet added after one was deleted gets a new ID, not the deleted one's folders.
            int next = await lockers.AddLocker(srv, new CreateOrEditLockerModel { LockerMdl = new LockerModel { LockerName = "Carriers" }, LockerLabels = new List<FolderLabelModel>() });
            // Checks that IDs are not reused, so folders left under the deleted ID cannot show up
            // under the new cabinet.
            Assert.NotEqual(id, next);
            Assert.Empty(await new stdFolders().GetFolders(srv, next, "", ""));
        }

        /// <summary>
        /// Covers folder search by folder and document labels, concurrent searches from two
        /// sessions, lookups, create/edit, security and status, recycle/restore, copy/move/combine,
        /// delete and CSV ingest.
        /// </summary>
        [Fact]
        public async Task L3_Folders()
        {
            var srv = await SignIn();
            var folders = new stdFolders();
            // With ExactValueMatch false, the lowercase partial text matches both folders whose
            // client name contains it.
            var byLabel = await folders.GetFolders(srv, 1, "", "", FolderIndexs: new List<SearchLabelModel> { new SearchLabelModel { LabelName = "Client Name", LabelValue = "acme", ExactValueMatch = false } });
            Assert.Equal(new[] { 1, 2 }, byLabel.Select(f => f.FolderID));
            var byDocLabel = await folders.GetFolders(srv, 1, "", "", DocumentIndexs: new List<SearchLabelModel> { new SearchLabelModel { LabelName = "Season", LabelValue = "Spring", ExactValueMatch = true } });
            Assert.Equal(3, Assert.Single(byDocLabel).FolderID);

            // Two users' searches, both held inside the library's header setup at once, each still
            // go out with their own token and filter.
            var meet = new Barrier(2);
            // Task.Run puts each search on its own thread. Both searches then block inside label
            // serialization at the barrier, so they are in the library's request setup at the same
            // moment.
            Func<FXServerConnMdl, string, Task<List<FolderModel>>> search = (who, text) => Task.Run(() => folders.GetFolders(who, 1, "", "",
                FolderIndexs: new List<SearchLabelModel> { new MeetingLabel { Meet = meet, LabelName = "Client Name", LabelValue = text } }));
            // The second search uses a separately signed-in user, so a token or filter leaking
            // between the two requests would change either result.
            var both = await Task.WhenAll(search(srv, "acme"), search(await SignIn("bjones", "filer456"), "bakery"));
            // Task.WhenAll returns the results in argument order, so "1,2" belongs to the first
            // user's filter and "3" to the second's.
            Assert.Equal(new[] { "1,2", "3" }, both.Select(f => string.Join(",", f.Select(x => x.FolderID))));
            // UserDefinedColumnValue1 carries the folder's first label value, which here is the
            // client name.
            Assert.Equal("Acme Labs", (await folders.GetFolder(srv, 1, 2)).UserDefinedColumnValue1);
            Assert.Equal(new[] { 1, 2, 3, 4 }, await folders.GetAllFolderIDs(srv, 1));
            // The lookup ignores case, since the stored value is capitalised differently from the
            // query.
            Assert.Equal(3, await folders.GetFolderByTextValue(srv, 1, "Client Name", "brightside bakery"));
            Assert.Equal(4, await folders.GetFolderByLabelValue(srv, 1, "Account No", "1004", (int)FolderLabelFieldType.NumberInt));
            // When no folder matches, the lookup returns 0 instead of throwing.
            Assert.Equal(0, await folders.GetFolderByTextValue(srv, 1, "Client Name", "Nobody"));
            // Two folders with four labels each gives 8 index rows.
            Assert.Equal(8, (await folders.GetMultipleFoldersIndexes(srv, 1, new List<int> { 1, 3 })).Count);
            Assert.Equal(new[] { "Acme Corporation", "Brightside Bakery" }, (await folders.GetFolderIndexPickList(srv, 1, "Client Name")).Select(p => p.ListItem));

            int id = await folders.CreateFolder(srv, new FolderModel { LockerID = 1, SecurityNumber = 1 }, new List<FolderLabelModel>
            {
                new FolderLabelModel { Name = "Client Name", DataType = 0, TextValue = "Delta Dairy" },
                new FolderLabelModel { Name = "Opened", DataType = 3, DateValue = new DateTime(2025, 5, 6) },
            });
            // The third argument is a text filter, and it finds the new folder by part of its
            // client name.
            Assert.Equal("Delta Dairy", (await folders.GetFolders(srv, 1, "", "delta"))[0].UserDefinedColumnValue1);
            await folders.AddFolderIndex(srv, new FolderLabelModel { LockerID = 1, FolderID = id, Name = "Region", DataType = 0, TextValue = "North" });
            // The edit sends only the Account No label, yet the following assertions find Region
            // and Opened still present, so folder edits merge labels rather than replace them.
            await folders.EditFolder(srv, new FolderModel { LockerID = 1, FolderID = id, SecurityNumber = 2 }, new List<FolderLabelModel> { new FolderLabelModel { Name = "Account No", DataType = 2, IntValue = 1006 } });
            var labels = await folders.GetFolderLabelData(srv, 1, id);
            Assert.Equal(1006, labels.Single(l => l.Name == "Account No").IntValue);
            Assert.Equal("North", labels.Single(l => l.Name == "Region").TextValue);
            Assert.Equal(new DateTime(2025, 5, 6), labels.Single(l => l.Name == "Opened").DateValue);

            // Setting security to 1 overrides the 2 set by the edit above, as the tuple assertion
            // confirms.
            await folders.SetFolderSecurities(srv, new List<SetFolderAttributesModel> { new SetFolderAttributesModel { FolderID = id, SecurityID = 1 } });
            await folders.SetFolderStatus(srv, id, FolderStatusTypeEnum.CheckedOut, 1);
            var folder = await folders.GetFolder(srv, 1, id);
            Assert.Equal((1, 1), (folder.SecurityNumber, folder.StatusID));
            // A recycled folder drops out of the normal listing, and passing back the model read
            // before recycling restores it.
            await folders.RecycleFolder(srv, 1, id);
            Assert.Empty(await folders.GetFolders(srv, 1, "", "delta"));
            await folders.RestoreFolder(srv, folder);
            Assert.Single(await folders.GetFolders(srv, 1, "", "delta"));

            // The false argument copies folder 3 from cabinet 1 into cabinet 2 under a new ID, and
            // its documents come along with it.
            int copy = await folders.CopyMoveFolder(srv, 1, 3, 2, false);
            Assert.Equal(new[] { "Delivery note", "Price list" }, (await new stdRecords().GetDocuments(srv, 2, copy, "", 0, 0, 0, 0)).Select(d => d.Name));
            // With true the folder is moved, and it keeps its ID.
            Assert.Equal(id, await folders.CopyMoveFolder(srv, 1, id, 2, true));
            // Combining merges the copy's documents into master folder 6, which then lists its own
            // document plus the two copied ones.
            await folders.CombineFolders(srv, new CombineFoldersModel { LockerID = 2, MasterFolderID = 6, SlaveFolderIDs = new List<int> { copy } });
            Assert.Equal(new[] { "Delivery note", "Plan A", "Price list" }, (await new stdRecords().GetDocuments(srv, 2, 6, "", 0, 0, 0, 0)).Select(d => d.Name));
            await folders.DeleteFolder(srv, new FolderModel { LockerID = 2, FolderID = id });
            await Assert.ThrowsAsync<Exception>(() => folders.GetFolder(srv, 2, id));

            // The first CSV line is column headings, and the result shows only the two data rows
            // become folders, each column mapped to a label by its position.
            Assert.True(await folders.InjestFolders(srv, 3, true, Text("Employee,Employee No\nAl Green,21\nBea Hall,22\n"),
                new List<FolderImportMatchupModel> { new FolderImportMatchupModel { ColumnNumber = 0, LabelName = "Employee" }, new FolderImportMatchupModel { ColumnNumber = 1, LabelName = "Employee No" } }, NoProgress));
            // Cabinet 3 already held one folder, so the two imported rows follow it in the
            // listing.
            Assert.Equal(new[] { "Jane Smith", "Al Green", "Bea Hall" }, (await folders.GetFolders(srv, 3)).Select(f => f.UserDefinedColumnValue1));
        }

        /// <summary>
        /// Adds a subfolder under an existing one and checks that the tree comes back nested, with
        /// the new child beside the seeded one.
        /// </summary>
        [Fact]
        public async Task L4_SubFolders()
        {
            var srv = await SignIn();
            var sub = new stdSubFolder();
            var added = await sub.AddSubFolder(srv, 1, 1, 1, "Q2");
            Assert.Equal("Q2", added.SubFolderName);
            var tree = Assert.Single(await sub.GetSubFolders(srv, 1, 1));
            Assert.Equal("2021", tree.SubFolderName);
            Assert.Equal(new[] { "Q1", "Q2" }, tree.ChildSubFolders.Select(c => c.SubFolderName));
        }

        /// <summary>
        /// Covers a document's whole life: upload with labels, rename, paging, edit and undo
        /// through versions, copy, attributes, parent links, checkout, full-text, recycle and
        /// delete.
        /// </summary>
        [Fact]
        public async Task L5_Documents()
        {
            var srv = await SignIn();
            var records = new stdRecords();
            // The content contains one form feed, which the preview later counts as two pages.
            var desc = await records.CreateNewDocument(srv, Text("hello\fpage two"), "letter.txt", "Welcome letter", new List<RecordLabelModel> { new RecordLabelModel { Name = "Topic", DataType = 0, TextValue = "Greeting" } },
                NoProgress, 1, 2, 0, 1, 0, 3, "md5");
            int id = desc.DocumentID;
            // The extension comes from the file name and carries no leading dot.
            Assert.Equal("txt", desc.Extension);
            var record = await records.GetDocRecord(srv, id);
            Assert.Equal(("Welcome letter", 14L), (record.Name, record.SizeBytes));
            // The name lookup matches despite the lowercase query.
            Assert.Equal(new List<int> { id }, await records.GetDocumentIDsByName(srv, new RecordModel { Name = "welcome letter" }));
            Assert.Equal("Greeting", Assert.Single(await records.GetDocumentLabels(srv, 1, 2, id)).TextValue);

            await records.AddDocumentIndex(srv, new RecordLabelModel { DocumentID = id, Name = "Pages", DataType = 2, IntValue = 2 });
            // The name is sent with spaces around it and is stored trimmed. Only the first label
            // is passed, and the single label read back shows that this call replaces the label
            // set, unlike folder edits.
            await records.SetDocumentInformation(srv, id, 2, 1, " Welcome ", (await records.GetDocumentLabels(srv, 1, 2, id)).Take(1).ToList());
            record = await records.GetDocRecord(srv, id);
            Assert.Equal(("Welcome", 1, "Confidential"), (record.Name, record.CategoryID, record.SecurityName));
            Assert.Single(await records.GetDocumentLabels(srv, 1, 2, id));

            var preview = await records.GetPreviewInformation(srv, 1, id);
            // Page count 2 comes from the one form feed, and the size matches the 14 uploaded
            // bytes.
            Assert.Equal((2, 14L), (preview.PageCount, preview.FileSize));
            Assert.Equal("page two", Encoding.UTF8.GetString((await records.GetDocumentPageWithProgress(srv, 1, id, 2, NoProgress, CancellationToken.None)).ToArray()));
            // Saving an edit replaces the current content and keeps the previous content as a
            // version, as the following three steps check.
            await records.SaveRecordEdit(srv, Text("edited"), "letter.txt", NoProgress, 1, id, "md5");
            Assert.Equal("edited", Encoding.UTF8.GetString((await records.GetDocumentMemStream(srv, 1, id)).ToArray()));
            var version = Assert.Single(await new stdVersions().GetDocumentVersions(srv, id));
            Assert.Equal("hello\fpage two", Encoding.UTF8.GetString((await records.GetDocumentVersionFileWithProgress(srv, id, version.VersionID, NoProgress, CancellationToken.None)).ToArray()));
            // Undo brings back the original 14-byte content.
            await records.UndoRecordEdit(srv, id);
            Assert.Equal(14, (await records.GetDocumentMemStream(srv, 1, id)).Length);

            await records.CopyOrCutDocuments(srv, false, 1, 3, new List<RecordModel> { record });
            Assert.Contains(await records.GetDocuments(srv, 1, 3, "welcome", 0, 0, 0, 0), d => d.DocumentID != id);
            await records.SetDocumentAttributes(srv, new List<SetRecordAttributesModel> { new SetRecordAttributesModel { DocumentID = id, CategoryID = 2, SecurityID = 1 } });
            await records.SetDocumentSubFolder(srv, id, 1);
            await records.SetDocumentParent(srv, id, 1);
            // After the subfolder and parent are set, this filtered listing finds exactly this
            // document. Clearing the parent then leaves the next filtered listing empty.
            Assert.Equal(id, Assert.Single(await records.GetDocuments(srv, 1, 2, "", 0, 0, 1, 2)).DocumentID);
            await records.ClearDocumentParent(srv, new List<int> { id });
            Assert.Empty(await records.GetDocuments(srv, 1, 2, "", 0, 0, 1, 0));
            await records.SetDocumentStatus(srv, id, DocumentStatusTypeEnum.CheckedOut, 1);
            Assert.Equal(id, Assert.Single(await records.GetCheckedOutDocuments(srv)).DocumentID);
            Assert.Equal(1, await records.GetCountOfCheckedOutDocuments(srv));
            Assert.True(await records.SetDocumentFTS(srv, 1, id, "quarterly greeting"));
            Assert.Equal("Please review", Assert.Single(await records.GetDocumentTrackingItems(srv, 1)).NoteBody);

            // Recycled documents stay listable only when the deleted filter is passed.
            await records.RecycleDocument(srv, 1, id);
            Assert.Contains(await records.GetDocuments(srv, 1, 2, "", 0, stdRecords.ShowDeletedDocuments.Deleted, 0, 0), d => d.DocumentID == id);
            await records.RestoreDocument(srv, 1, id);
            // Restore must come first here, and the hard delete makes later reads of the record
            // fail.
            await records.DeleteDocument(srv, 1, id);
            await Assert.ThrowsAsync<Exception>(() => records.GetDocRecord(srv, id));
            // Document 2 has no saved edit to undo, and the call throws.
            await Assert.ThrowsAsync<Exception>(() => records.UndoRecordEdit(srv, 2));
        }

        /// <summary>
        /// Deletes the seeded version of document 1 and toggles the global versioning switch,
        /// checking each change reads back.
        /// </summary>
        [Fact]
        public async Task L6_Versions()
        {
            var srv = await SignIn();
            var versions = new stdVersions();
            var v = Assert.Single(await versions.GetDocumentVersions(srv, 1));
            Assert.Equal("First draft", v.Note);
            Assert.True(await versions.DeleteDocumentVersion(srv, v.VersionID));
            Assert.Empty(await versions.GetDocumentVersions(srv, 1));
            Assert.True(await versions.GetIsGlobalVersioningEnabled(srv));
            await versions.SetIsGlobalVersioningEnabled(srv, false);
            Assert.False(await versions.GetIsGlobalVersioningEnabled(srv));
        }

        /// <summary>
        /// Adds a category to cabinet 2, renames and deletes it, and checks the list against the
        /// seeded category each time.
        /// </summary>
        [Fact]
        public async Task L7_Categories()
        {
            var srv = await SignIn();
            var categories = new stdCategories();
            int id = await categories.AddCategory(srv, "Receipts", 2);
            await categories.EditCategory(srv, id, "Receipts 2026");
            Assert.Equal(new[] { "Plans", "Receipts 2026" }, (await categories.GetCategories(srv, 2)).Select(c => c.Name));
            await categories.DeleteCategory(srv, id);
            Assert.Single(await categories.GetCategories(srv, 2));
        }

        /// <summary>
        /// Covers the global comment options, then one comment through add, edit, recycle, restore
        /// and delete.
        /// </summary>
        [Fact]
        public async Task L8_Comments()
        {
            var srv = await SignIn();
            var comments = new stdComments();
            var options = await comments.GetCommentGlobalOptions(srv);
            // The seed has comment deletion disabled, so it is switched off before the delete at
            // the end of the test.
            Assert.True(options.CommentDeleteDisabled);
            options.CommentDeleteDisabled = false;
            await comments.SetCommentGlobalOptions(srv, options);
            Assert.False((await comments.GetCommentGlobalOptions(srv)).CommentDeleteDisabled);

            Assert.Equal(50, Assert.Single(await comments.GetComments(srv, 1, 0, false)).Comment.Length);
            int id = await comments.AddComment(srv, new ItemCommentModel { FolderID = 1, DocumentID = 1, Comment = "Countersigned." });
            var added = await comments.GetComment(srv, id);
            // The creator is taken from the signed-in session rather than from the model sent.
            Assert.Equal(("jsmith", "Countersigned."), (added.CreatedByUsername, added.Comment));
            added.Comment = "Countersigned by both.";
            await comments.EditComment(srv, added);
            Assert.Equal(new[] { "Signed copy received.", "Countersigned by both." }, (await comments.GetComments(srv, 1, 1)).Select(c => c.Comment));
            // Both the new comment and seeded comment 1 are recycled. RestoreComment and
            // RestoreComments then bring them back by comment and by folder, and the single-item
            // assertions pin how the listings treat recycled comments.
            await comments.RecycleComment(srv, id);
            await comments.RecycleComment(srv, 1);
            Assert.Single(await comments.GetComments(srv, 1, 1));
            await comments.RestoreComment(srv, id);
            await comments.RestoreComments(srv, 1);
            Assert.Single(await comments.GetComments(srv, 1, 0));
            await comments.DeleteComment(srv, id);
            await Assert.ThrowsAsync<Exception>(() => comments.GetComment(srv, id));
        }

        /// <summary>
        /// Works as the second user, whose own contact is read first; contacts are added, edited
        /// and deleted through methods on ContactModel itself.
        /// </summary>
        [Fact]
        public async Task L9_Contacts()
        {
            var srv = await SignIn("bjones", "filer456");
            var contacts = new stdContacts();
            Assert.Equal("Bob Jones", (await contacts.GetContact(srv)).Name);
            Assert.True(await new ContactModel { Name = "Carla Diaz", Email = "carla@demo.test" }.AddContact(srv));
            var carla = (await contacts.GetContacts(srv)).Single(c => c.Name == "Carla Diaz");
            // The new contact is owned by the signed-in user, whose ID is 2.
            Assert.Equal(2, carla.UserID);
            carla.Phone = "555-0199";
            await carla.EditContact(srv);
            Assert.Equal("555-0199", (await contacts.GetContacts(srv)).Single(c => c.ContactID == carla.ContactID).Phone);
            await carla.DeleteContact(srv);
            // The count after deletion equals the number of contacts this user saw before the add.
            Assert.Equal(2, (await contacts.GetContacts(srv)).Count);
        }

        /// <summary>
        /// Routes a document to a group and follows it through claim, status, move and recall by
        /// two users, then checks the full trace.
        /// </summary>
        [Fact]
        public async Task L10_FlowProcesses()
        {
            var bob = await SignIn("bjones", "filer456");
            var jane = await SignIn();
            var flow = new stdFlowProc();
            Assert.Equal(new[] { "Jane Smith", "Bob Jones", "Managers", "Clerks" }, (await flow.GetFlowProcSendToItems(bob)).Select(s => s.DisplayName));
            // Routing to group 1 makes the item visible to the default user, who is a member,
            // alongside seeded item 1.
            int id = await flow.AddRoutedItem(bob, 1, 3, 7, 1, FlowProcSendToItem.FlowProcSendToItemTypeEnum.Group, "Check prices");
            Assert.Contains(await flow.GetFlowProcItemEligibleRecall(bob), i => i.FlowItemID == id);
            Assert.Equal(new[] { 1, id }, (await flow.GetFlowProcItems(jane)).Select(i => i.FlowItemID));
            Assert.Contains(await flow.GetFlowProcItemsUsrMgmt(jane, 1, 1, true), i => i.FlowItemID == id);

            await flow.ClaimFlowProcItem(jane, new FlowProcItemModel { FlowItemID = id });
            await flow.SetFlowProcItemStatus(jane, id, FlowProcStatusEnum.Accessed);
            // ForwardOnly moves the item to user 2, who then sees it in the Accessed status set
            // just before.
            await flow.MoveRoutedItem(jane, id, 1, 2, false, FlowProcMoveTypeEnum.ForwardOnly, "Over to you");
            var item = Assert.Single(await flow.GetFlowProcItems(bob));
            Assert.Equal(((int)FlowProcStatusEnum.Accessed, "bjones", "Price list"), (item.ItemStatus, item.CurrentlyWith, item.DocumentName));
            // The default user no longer holds the item and cannot recall it, while the user now
            // holding it can.
            await Assert.ThrowsAsync<Exception>(() => flow.RecallFlowProcItem(jane, id));
            await flow.RecallFlowProcItem(bob, id);
            var trace = await flow.GetFlowProcTrackingItems(bob, id);
            // Each step adds one trace entry in call order, so index 3 is the move and carries its
            // note.
            Assert.Equal(new[] { "Sent to Managers", "Claimed to jsmith", "Status set to 1", "Moved to bjones", "Recalled to bjones" }, trace.Select(t => t.TraceDescription));
            Assert.Equal("Over to you", trace[3].NoteBody);
        }

        /// <summary>
        /// Adds a group, fills it, renames it with new members and deletes it, reading membership
        /// back after each change.
        /// </summary>
        [Fact]
        public async Task L11_Groups()
        {
            var srv = await SignIn();
            var groups = new stdGroups();
            Assert.Equal("Managers", (await groups.GetGroup(srv, 1)).GroupName);
            int id = await groups.AddGroup(srv, new GroupModel { GroupName = "Auditors" });
            await groups.AddUsersToUserGroupList(srv, new CreateEditUserGroup { GroupModelInformation = new GroupModel { GroupID = id }, UsersToAdd = new List<UserInformationModel> { new UserInformationModel { UserID = 2 } } });
            var members = await groups.GetUsersInGroup(srv, id);
            Assert.Equal("bjones", Assert.Single(members).Username);
            // Member listings return users without their passwords.
            Assert.Null(members[0].Password);
            // The edit's UsersToAdd replaces the membership, leaving only user 1 as the assertion
            // shows.
            await groups.EditGroup(srv, new CreateEditUserGroup { GroupModelInformation = new GroupModel { GroupID = id, GroupName = "Internal Audit" }, UsersToAdd = new List<UserInformationModel> { new UserInformationModel { UserID = 1 } } });
            Assert.Equal("jsmith", Assert.Single(await groups.GetUsersInGroup(srv, id)).Username);
            Assert.Contains(await groups.GetGroups(srv), g => g.GroupName == "Internal Audit");
            await groups.DeleteGroup(srv, new GroupModel { GroupID = id });
            Assert.Equal(2, (await groups.GetGroups(srv)).Count);
        }

        /// <summary>
        /// Works as the second user, whose edit and create rights over cabinet 1 are read, and
        /// adds, renames and deletes a security level.
        /// </summary>
        [Fact]
        public async Task L12_Securities()
        {
            var bob = await SignIn("bjones", "filer456");
            var securities = new stdSecurities();
            Assert.Equal(new[] { "Public" }, (await securities.GetSecuritiesWithRightsUserCanEdit(bob, 1)).Select(s => s.Name));
            await securities.AddSecurity(bob, "Team");
            Assert.Equal(new[] { "Public", "Team" }, (await securities.GetSecuritiesWithRightsUserCanCreate(bob, 1)).Select(s => s.Name));
            var team = (await securities.GetSecurities(bob)).Single(s => s.Name == "Team");
            team.Name = "Team B";
            await securities.EditSecurity(bob, team);
            Assert.Contains(await securities.GetSecurities(bob), s => s.Name == "Team B");
            await securities.DeleteSecurity(bob, team);
            Assert.Equal(2, (await securities.GetSecurities(bob)).Count);
        }

        /// <summary>
        /// Reads and sets password policies; a policy never set makes GetPolicy throw rather than
        /// return null.
        /// </summary>
        [Fact]
        public async Task L13_Policies()
        {
            var srv = await SignIn();
            var policies = new stdPolicies();
            Assert.Equal("8", (await policies.GetPolicy(srv, PolicyModel.PoliciesEnum.MinPasswordLength)).PolicyValue);
            await policies.SetPolicies(srv, new List<PolicyModel> { new PolicyModel { PolicyName = "MinPasswordLength", PolicyValue = "10" }, new PolicyModel { PolicyName = "MinNumbers", PolicyValue = "2" } });
            Assert.Equal("10", (await policies.GetPolicy(srv, PolicyModel.PoliciesEnum.MinPasswordLength)).PolicyValue);
            // The two policies set here bring the total to four.
            Assert.Equal(4, (await policies.GetPolicies(srv)).Count);
            await Assert.ThrowsAsync<Exception>(() => policies.GetPolicy(srv, PolicyModel.PoliciesEnum.AtLeastNOfTheCases));
        }

        /// <summary>
        /// Signing in as the second user first records a login, so both users appear in the login
        /// audit.
        /// </summary>
        [Fact]
        public async Task L14_Audit()
        {
            await SignIn("bjones", "filer456");
            var srv = await SignIn();
            var audit = new stdAudit();
            Assert.Equal(new[] { "bjones", "jsmith" }, (await audit.GetAuditLoginsAnyUserForSuperUsrSearch(srv, 1)).Select(a => a.Username));
            Assert.Equal(new[] { "View", "Login" }, (await audit.GetAuditForUser(srv, 2)).Select(a => a.Action));
            // Searches folder actions by all users over a range ending a day ahead, so actions
            // from today are included.
            var search = new ActionAnalysisSearchModel { From = new DateTime(2020, 1, 1), To = DateTime.Now.AddDays(1), ActionType = ActionAnalysisType.Folder, SearchFor = FenleNix.Platform.Enums.ActionAnalysisSearch.SearchFor.AllUsers };
            Assert.Equal("Brightside Bakery", Assert.Single(await audit.SearchAduit(srv, search, 1, 10)).Folder);
            var found = await audit.SuperUserSearchAduit(srv, new List<SearchActionAnalysisItemModel> { new SearchActionAnalysisItemModel { FilterBy = "Username", FilterValue = "bjones" } }, new DateTime(2021, 1, 1), DateTime.Now.AddDays(1));
            Assert.Equal(new[] { "View", "Login" }, found.Select(a => a.Action));
        }

        /// <summary>
        /// Global folder search matches partial label text regardless of case. Document search
        /// matches by name part, or by full text limited to the listed cabinets.
        /// </summary>
        [Fact]
        public async Task L15_GlobalSearch()
        {
            var srv = await SignIn();
            var search = new stdSearch();
            var folders = await search.GetGlobalFolderSearch(srv, new GFSInputModel { FolderIndexesToSearch = new List<FolderLabelModel> { new FolderLabelModel { Name = "Manager", TextValue = "lee" } } });
            Assert.Equal(("Projects", "Project", "Bridge Repair"), (folders.Folders.Single().LockerName, folders.Folders[0].DisplayName1, folders.Folders[0].DisplayIndex1));
            var docs = await search.GetGlobalDocumentSearch(srv, new GDSInputModel { DocumentName = "plan", NameContains = true });
            Assert.Equal(("Plan A", "Bridge Repair"), (docs.Documents.Single().DocumentName, docs.Documents[0].FolderName));
            var byText = await search.GetGlobalDocumentSearch(srv, new GDSInputModel { DocumentName = "", DocumentFTS = "attendees", InCabinets = new List<int> { 1 } });
            Assert.Equal("Meeting notes", Assert.Single(byText.Documents).DocumentName);
        }

        /// <summary>
        /// Lists the folders in cabinet 1 with no document matching the search value; here that is
        /// folders 2, 3 and 4.
        /// </summary>
        [Fact]
        public async Task L16_Reports()
        {
            var srv = await SignIn();
            var missing = await new stdReports().FindMissingDocuments(srv, new FindMissItemsModel { LockerID = 1, DocumentSearchValues = new List<string> { "agreement" } });
            Assert.Equal(new[] { 2, 3, 4 }, missing.Select(f => f.FolderID));
        }

        /// <summary>
        /// Missing-item filters and options are stored per user, so the second user sees no Theme
        /// option at all.
        /// </summary>
        [Fact]
        public async Task L17_UserSettings()
        {
            var srv = await SignIn();
            var settings = new stdUserSettings();
            Assert.Equal("Agreement", Assert.Single(await settings.GetMissingItemFilters(srv)).SearchTerms.Single());
            // Setting the filters replaces the whole list; the seeded filter is gone afterwards.
            await settings.SetMissingItemFilters(srv, new List<ItemsNotInFolderModel> { new ItemsNotInFolderModel { FilterName = "Invoices", CabineID = 1, SearchTerms = new List<string> { "Invoice" } } });
            Assert.Equal("Invoices", Assert.Single(await settings.GetMissingItemFilters(srv)).FilterName);
            Assert.Equal("Dark", (await settings.GetOption(srv, "Theme")).OptionText);
            await settings.SetOption(srv, new UserSettingsModel { OptionKey = "Theme", OptionText = "Light" });
            Assert.Equal("Light", (await settings.GetOption(srv, "Theme")).OptionText);
            Assert.Null(await settings.GetOption(await SignIn("bjones", "filer456"), "Theme"));
        }

        /// <summary>
        /// Adds, renames and deletes a vault, with the seeded vault listed first.
        /// </summary>
        [Fact]
        public async Task L18_Vaults()
        {
            var srv = await SignIn();
            var vaults = new stdVaults();
            int id = await vaults.AddVault(srv, "Archive");
            await vaults.EditVault(srv, id, "Cold Archive");
            Assert.Equal(new[] { "Main Vault", "Cold Archive" }, (await vaults.GetAllVaults(srv)).Select(v => v.VaultName));
            await vaults.DeleteVault(srv, id);
            Assert.Single(await vaults.GetAllVaults(srv));
        }

        /// <summary>
        /// Adds a store, edits its path through the model read back, and deletes it, leaving the
        /// seeded store.
        /// </summary>
        [Fact]
        public async Task L19_Storage()
        {
            var srv = await SignIn();
            var storage = new stdStorage();
            await storage.AddStore(srv, new StorageModel { Name = "Backup", FullPath = "/srv/fx/backup" });
            var backup = (await storage.GetStores(srv)).Single(s => s.Name == "Backup");
            backup.FullPath = "/srv/fx/backup2";
            await storage.EditStore(srv, backup);
            Assert.Equal("/srv/fx/backup2", (await storage.GetStores(srv)).Single(s => s.StorageID == backup.StorageID).FullPath);
            await storage.DeleteStore(srv, backup);
            Assert.Single(await storage.GetStores(srv));
        }

        /// <summary>
        /// Covers template listing by cabinet, folder and extension, the default document labels
        /// and pick lists, then a template's add, edit, file upload and delete.
        /// </summary>
        [Fact]
        public async Task L20_Templates()
        {
            var srv = await SignIn();
            var templates = new stdTemplates();
            Assert.Equal(2, (await templates.GetAllTemplates(srv)).Count);
            // The extension filter matches with or without a leading dot; the 0 and 2 arguments
            // change which templates are included.
            Assert.Equal("Invoice", Assert.Single(await templates.GetTemplates(srv, 1, 1, 0, ".docx")).Name);
            Assert.Equal(new[] { "Invoice", "Plan" }, (await templates.GetTemplates(srv, 1, 1, 2, "docx")).Select(t => t.Name));
            Assert.Equal("Invoice", Assert.Single(await templates.GetTemplatesCreate(srv, 1, 1)).Name);
            Assert.Equal("Open", (await templates.GetDefaultDocIndexTemplates(srv, 1)).Single(l => l.Name == "Status").TextValue);
            Assert.Equal(new[] { "Open", "Paid" }, (await templates.GetDocumentIndexPickList(srv, 1, "Status")).Select(p => p.ListItem));

            var model = await templates.GetCreateEditTemplateModel(srv, 1);
            model.TemplateMdl.Name = "Receipt";
            // The model read from template 1 carries its default labels, so the new template
            // starts with the same two.
            int id = await templates.AddTemplate(srv, model);
            Assert.Equal(2, (await templates.GetDefaultDocIndexTemplates(srv, id)).Count);
            model.TemplateMdl.TemplateID = id;
            model.TemplateMdl.Name = "Receipt v2";
            await templates.EditTemplate(srv, model);
            Assert.Equal("Receipt v2", (await templates.GetCreateEditTemplateModel(srv, id)).TemplateMdl.Name);
            // Uploads the template's file content, which the read that follows returns byte for
            // byte.
            await templates.SetTemplateFile(srv, Text("receipt body"), ".txt", id, NoProgress);
            Assert.Equal("receipt body", Encoding.UTF8.GetString((await templates.GetTemplateFile(srv, id, 1)).ToArray()));
            await templates.DeleteTemplate(srv, id);
            Assert.Equal(2, (await templates.GetAllTemplates(srv)).Count);
        }

        /// <summary>
        /// Runs a bulk create-or-update keyed on the Project label, in a cabinet and under a
        /// security level given by name.
        /// </summary>
        [Fact]
        public async Task L21_FolderIngest()
        {
            var srv = await SignIn();
            InjestFolderIndexModel Label(string name, string value) => new InjestFolderIndexModel { Name = name, LabelValue = value };
            await new stdLinq().CreateOrUpdateFolders(srv, new InjestFolderDataModel
            {
                LockerName = "Projects", LookupOnLabelName = "Project", SecurityName = "Confidential",
                Folders = new List<FoldersToInjestModel>
                {
                    new FoldersToInjestModel { FolderIndexes = new List<InjestFolderIndexModel> { Label("Project", "Harbour Walk"), Label("Manager", "Kim Ng") } },
                    new FoldersToInjestModel { FolderIndexes = new List<InjestFolderIndexModel> { Label("Project", "Canal Locks"), Label("Manager", "Ann Lee") } },
                },
            });
            var folders = await new stdFolders().GetFolders(srv, 2);
            // Both incoming projects are new, so they are appended after the existing folder,
            // whose label values are left as they were.
            Assert.Equal(new[] { "Bridge Repair: Ann Lee", "Harbour Walk: Kim Ng", "Canal Locks: Ann Lee" }, folders.Select(f => f.UserDefinedColumnValue1 + ": " + f.UserDefinedColumnValue2));
            // The security name given maps to security number 2 on the created folders.
            Assert.Equal(2, folders[2].SecurityNumber);
            // An unknown cabinet name makes the whole call throw.
            await Assert.ThrowsAsync<Exception>(() => new stdLinq().CreateOrUpdateFolders(srv, new InjestFolderDataModel { LockerName = "Nowhere" }));
        }

        /// <summary>
        /// The web-form helpers use the base URL with no sign-in.
        /// </summary>
        [Fact]
        public async Task L22_WebForms()
        {
            var districts = await new DistrictsModel().GetDistricts(Url, "lake", "CA");
            Assert.Equal("Lakeview Unified", Assert.Single(districts).Name);
            Assert.Equal("Registrar", (await new DistrictInfoModel().GetDistrictInfo(Url, 3)).BannerTitle);

            // LogiFormsApiURL is static and stays set for every later test in the process; the
            // assembly runs tests one at a time.
            stdLogiForms.LogiFormsApiURL = Url + "/api";
            string record = await new stdLogiForms().GetSubmissionRecord(5, 10, "key");
            Assert.Contains("\"StudentName\":\"Sam Lee\"", record);
            // A submission the server does not have yields an empty string instead of an
            // exception.
            Assert.Equal("", await new stdLogiForms().GetSubmissionRecord(6, 10, "key"));
        }

        /// <summary>
        /// An unknown signature is refused, which both a JSON-returning call and a stream-returning
        /// call surface as HttpRequestException.
        /// </summary>
        [Fact]
        public async Task ExpiredToken_Answers401()
        {
            var stale = new FXServerConnMdl(Url, "no-such-session");
            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => new stdCategories().GetCategories(stale, 1));
            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => new stdRecords().GetDocumentMemStream(stale, 1, 1));
        }
    }
}

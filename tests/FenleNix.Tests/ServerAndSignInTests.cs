/*
 * Drives the app's server calls through the library against a test server: sign-in and sign-out,
 * error bodies, folder search and document listing and download. Most tests call SignIn first and
 * pass the connection it returns to the std* service classes. The error-body test alone builds
 * responses in memory. The sign-in test shows that a token is only good until Logout, after which
 * the library clears the shared client's Authorization header.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FenleNix.Platform;
using FenleNix.Platform.Models.Common;
using Xunit;

namespace FenleNix.Tests
{
    /// <summary>
    /// L1 and the calls the app makes, through the library against the FX stand-in.
    /// </summary>
    public class ServerAndSignInTests : FxServerTest
    {
        [Fact]
        public async Task L1_SignIn_SignOut_SessionEnd()
        {
            // The arguments are URL, user name, password, account and device; the result carries
            // the user ID, the account and a signature that later calls use as the session token.
            var auth = await new stdUsers().AuthenticateUser(Url, "jsmith", "filer123", "demo", "dev-1");
            Assert.Equal(1, auth.UserID);
            Assert.Equal("demo", auth.AccountID);
            Assert.False(string.IsNullOrEmpty(auth.Signature));

            var wrong = await Assert.ThrowsAsync<Exception>(() => new stdUsers().AuthenticateUser(Url, "jsmith", "nope", "demo", "dev-1"));
            Assert.Contains("not valid", wrong.Message);
            // A valid user and password under a different account is also refused.
            await Assert.ThrowsAsync<Exception>(() => new stdUsers().AuthenticateUser(Url, "jsmith", "filer123", "other", "dev-1"));

            // The connection model pairs the server URL with the signature, and every service call
            // after this takes it.
            var srv = new FXServerConnMdl(Url, auth.Signature);
            Assert.Equal(3, (await new stdLockers().GetLockers(srv)).Count);
            await new stdUsers().Logout(srv);

            // The same token now gets 401: the local session ends and the call fails.
            await Assert.ThrowsAsync<HttpRequestException>(() => new stdLockers().GetLockers(srv));
            // The library clears the Authorization header on the shared client held in
            // stdReusable, so other tests that use the client do not send the old token.
            Assert.Null(stdReusable.standardHC.DefaultRequestHeaders.Authorization);
        }

        [Fact]
        public void FXContent_ErrorBodies()
        {
            var plain = new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent("disk full") };
            // A plain-text error body becomes the exception message as it stands.
            Assert.Equal("disk full", Assert.Throws<Exception>(() => plain.EnsureSuccessStatusCodeOverride()).Message);
            var blank = new HttpResponseMessage(HttpStatusCode.BadRequest) { Content = new StringContent("{\"Message\":\"  \"}") };
            // A JSON body whose Message is blank falls back to the raw body text.
            Assert.Equal("{\"Message\":\"  \"}", Assert.Throws<Exception>(() => blank.EnsureSuccessStatusCodeOverride()).Message);
            var missing = new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("") };
            // An empty body gives an HttpRequestException that names the status code.
            Assert.Contains("404", Assert.Throws<HttpRequestException>(() => missing.EnsureSuccessStatusCodeOverride()).Message);
        }

        [Fact]
        public async Task FolderSearch_TextContainsDeletedDatesPaging()
        {
            var srv = await SignIn();
            var folders = new stdFolders();
            Assert.Equal(new[] { "Acme Corporation", "Acme Labs" }, (await folders.GetFolders(srv, 1, "", "acme")).Select(f => f.UserDefinedColumnValue1));
            Assert.Empty(await folders.GetFolders(srv, 1, "", "bakery"));
            // The default match finds nothing for this term while a contains search finds one
            // folder, so the default search is narrower.
            Assert.Single(await folders.GetFolders(srv, 1, "", "bakery", IsContainsSearch: true));
            var deleted = await folders.GetFolders(srv, 1, "", "", showDeletedFolders: stdFolders.ShowDeletedFolders.Deleted);
            Assert.Equal("Old Mill Ltd", Assert.Single(deleted).UserDefinedColumnValue1);
            Assert.Equal(5, (await folders.GetFolders(srv, 1, "", "", showDeletedFolders: stdFolders.ShowDeletedFolders.All)).Count);
            // The filter with the deleted folder left out holds 5 − 1 = 4 folders, so page 2 of
            // size 3 holds only the fourth, ID 4.
            var page2 = await folders.GetFolders(srv, 1, "", "", PageNumber: 2, PageSize: 3);
            Assert.Equal(new[] { 4 }, page2.Select(f => f.FolderID));
            var dated = await folders.GetFolders(srv, 1, "", "", SearchDateStart: new DateTime(2022, 1, 1), SearchDateEnd: new DateTime(2023, 12, 31));
            Assert.Equal(new[] { 2, 3 }, dated.Select(f => f.FolderID));

            var first = (await folders.GetFolders(srv, 1, "", "acme corp"))[0];
            Assert.Equal("Client Name: Acme Corporation", first.UserDefined1);
            Assert.Equal("Opened: 2021-03-04", first.UserDefined3);
            // The second argument names the label that fills UserDefined1 in place of the default
            // first column.
            var named = (await folders.GetFolders(srv, 1, "Balance", "acme corp"))[0];
            Assert.Equal("Balance: 1500.50", named.UserDefined1);

            var labels = await folders.GetFolderLabelData(srv, 1, 1);
            // GetFolderLabelData gives typed values, read back through IntValue and DateValue.
            Assert.Equal(1001, labels.Single(l => l.Name == "Account No").IntValue);
            Assert.Equal(new DateTime(2021, 3, 4), labels.Single(l => l.Name == "Opened").DateValue);
        }

        [Fact]
        public async Task Documents_FilterSortLabelsDownload()
        {
            var srv = await SignIn();
            var records = new stdRecords();
            var byName = await records.GetDocuments(srv, 1, 1, "", stdRecords.SortRecordOn.Name_Descending, stdRecords.ShowDeletedDocuments.NotDeleted, 0, 0);
            Assert.Equal(new[] { "Site survey", "Service Agreement", "Meeting notes", "Invoice March", "Blank form" }, byName.Select(d => d.Name));
            // With every document included and newest first, the extra final argument 2 returns
            // two documents.
            var newest = await records.GetDocuments(srv, 1, 1, "", stdRecords.SortRecordOn.CreatedOn_Descending, stdRecords.ShowDeletedDocuments.All, 0, 0, 2);
            Assert.Equal(new[] { "Blank form", "Site survey" }, newest.Select(d => d.Name));
            // The padded, lowercase filter still matches "Service Agreement", so the filter is
            // trimmed and matches without regard to case.
            var filtered = await records.GetDocuments(srv, 1, 1, "  ag ", stdRecords.SortRecordOn.Name_Ascending, stdRecords.ShowDeletedDocuments.NotDeleted, 0, 1);
            Assert.Equal("Service Agreement", Assert.Single(filtered).Name);
            // The sort is passed as raw 0 here, and the test checks only that the single deleted
            // document comes back.
            Assert.Equal("Old draft", Assert.Single(await records.GetDocuments(srv, 1, 1, "", 0, stdRecords.ShowDeletedDocuments.Deleted, 0, 0)).Name);

            var labels = await records.GetDocumentLabels(srv, 1, 1, 1);
            Assert.Equal(new[] { "Signed By", "Signed On" }, labels.Select(l => l.Name));
            Assert.Equal("Contracts", (await new stdCategories().GetCategories(srv, 1)).Single(c => c.CategoryID == 1).Name);

            long total = 0;
            // The progress callback keeps the last total it was given, which should equal the file
            // size of 100 bytes.
            var file = await records.GetDocumentFileWithProgress(srv, 1, 2, (done, all) => total = all, CancellationToken.None);
            Assert.Equal(byName.Single(d => d.DocumentID == 2).SizeBytes, file.Length);
            Assert.Equal(100, total);
            var again = await records.GetDocumentMemStream(srv, 1, 2);
            // The stream download must return the same bytes as the download with progress.
            Assert.Equal(file.ToArray(), again.ToArray());
        }
    }
}

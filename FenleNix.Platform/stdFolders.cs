/*
 * Wraps the server's folder API as async client calls. Each public method clears and refills the
 * default headers of a shared HttpClient held by stdReusable, builds a URL from
 * SrvInfo.ServerURLLocation, sends one request, runs FXContent.EnsureSuccessStatusCodeOverride,
 * and in most cases deserializes the JSON body into the return type. Inputs reach the server in
 * three ways, depending on the call: as custom request headers, as query-string values, or as a
 * JSON body. The headers live on a client shared by every call, so each method must clear them
 * before adding its own, and whatever it adds stays on that client until the next call clears it.
 * The bulk import alone uses a second client, HCWith1DayTimeout, and sends a multipart upload
 * wrapped for progress reporting.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Globalization;
using FenleNix.Platform;
using FenleNix.Platform.Enums;
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.Folder;

namespace FenleNix.Platform
{
    /// <summary>
    /// Holds no state of its own. Every call takes an FXServerConnMdl that supplies both the
    /// authorization value and the base address, so one instance can reach different servers from
    /// one call to the next.
    /// </summary>
    public class stdFolders : stdTempleClass
    {
        /// <summary>
        /// GetFolders sends these values as their integer text, so NotDeleted goes out as "0",
        /// Deleted as "1" and All as "2". Keep the numbers explicit when adding members, because
        /// the server receives the number and not the name.
        /// </summary>
        public enum ShowDeletedFolders : int
        {
            NotDeleted = 0,
            Deleted = 1,
            All = 2,
        }

        /// <summary>
        /// Sends the whole CombineFoldersModel as a JSON PUT body and returns the boolean the
        /// server writes in its response body.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CombineFolders(FXServerConnMdl SrvInfo, CombineFoldersModel CombineFolderMdl)
        {
            //  These two lines clear anything that's in the HTTP Headers for purposes of Authorization and
            //  placing that information in here for our application server. It has to be done each time
            //  an HTTP Request is made to our application server
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // The value sent is SrvInfo.AuthorizationItm under a fixed custom scheme name. Every
            // method here repeats the clear-then-set pair so that extra headers added by the
            // previous call are not carried into this one.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // Newtonsoft serializes the model with its default settings. The explicit ContentType
            // replaces StringContent's text/plain default so the body is labelled as JSON.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(CombineFolderMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/CombineFolders", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                // The status check runs before the body is opened, so deserialization only happens
                // after that check returns.
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                // Disposing the response at the end of the using block also disposes its content
                // stream, so the value has to be fully deserialized here, before the method
                // returns.
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }

        /// <summary>
        /// Looks up the dropdown choices for one label in a locker. Both inputs travel as headers
        /// rather than in the URL. LabelName is trimmed, so " Status " and "Status" ask for the
        /// same list, and it must not be null because Trim is called on it.
        /// </summary>
        public async System.Threading.Tasks.Task<List<LabelDropdownItemModel>> GetFolderIndexPickList(FXServerConnMdl SrvInfo, int LockerID, string LabelName)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("LabelName", LabelName.Trim());

            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetFolderIndexPickList", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<LabelDropdownItemModel>>(stream);
            }
        }

        /// <summary>
        /// Copies or moves one folder into another locker and returns the integer the server sends
        /// back. All of the IDs and the move flag go as headers, and the PUT body carries nothing.
        /// </summary>
        public async System.Threading.Tasks.Task<int> CopyMoveFolder(FXServerConnMdl SrvInfo, int SourceLockerID, int SourceFolderID, int DestinationLockerID, bool IsMove)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("SourceLockerID", SourceLockerID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("SourceFolderID", SourceFolderID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("DestinationLockerID", DestinationLockerID.ToString());
            // The flag is sent as "1" for a move and "0" for a copy, not as the "True"/"False"
            // text a .NET bool would give.
            if (IsMove)
            {
                stdReusable.standardHC.DefaultRequestHeaders.Add("IsMove", "1");
            }
            else
            {
                stdReusable.standardHC.DefaultRequestHeaders.Add("IsMove", "0");
            }

            // An empty JSON-typed body is still attached so the PUT has content; the real inputs
            // are already in the headers.
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/CopyMoveFolder", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        /// <summary>
        /// Finds a folder in a locker by a label's text value and returns the server's integer
        /// reply. Both strings are trimmed before sending, so a value of " 42 " goes out as "42".
        /// Neither string may be null.
        /// </summary>
        public async System.Threading.Tasks.Task<int> GetFolderByTextValue(FXServerConnMdl SrvInfo, int LockerID, string LabelName, string LabelValue)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("LabelName", LabelName.ToString().Trim());
            stdReusable.standardHC.DefaultRequestHeaders.Add("LabelValue", LabelValue.ToString().Trim());

            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetFolderByTextValue", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        /// <summary>
        /// Same lookup as GetFolderByTextValue plus an IndexDataType header carrying the integer as
        /// text, so 3 is sent as "3". Without that header the request would match
        /// GetFolderByTextValue apart from the route.
        /// </summary>
        public async System.Threading.Tasks.Task<int> GetFolderByLabelValue(FXServerConnMdl SrvInfo, int LockerID, string LabelName, string LabelValue, int IndexDataType)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("LabelName", LabelName.ToString().Trim());
            stdReusable.standardHC.DefaultRequestHeaders.Add("LabelValue", LabelValue.ToString().Trim());
            stdReusable.standardHC.DefaultRequestHeaders.Add("IndexDataType", IndexDataType.ToString().Trim());

            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetFolderByLabelValue", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        /// <summary>
        /// Fetches one folder. Unlike most calls here, the locker, the folder and the column list
        /// go in the query string, and only the authorization is set as a header.
        /// </summary>
        public async System.Threading.Tasks.Task<FolderModel> GetFolder(FXServerConnMdl SrvInfo, int LockerID, int folderID, string userDefinedColumns = "")
        {
            // A blank or whitespace-only column list is replaced by the literal
            // UserColumnNotDefined so the query parameter always has a value. A null argument
            // would throw here because Trim is called on it.
            if (userDefinedColumns.Trim() == "") userDefinedColumns = "UserColumnNotDefined";
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // EscapeDataString keeps commas, spaces or ampersands in the column list from
            // splitting the query; for example "Name, Type" is sent as "Name%2C%20Type".
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetFolder?LockerID={1}&FolderID={2}&UserDefinedColumns={3}", SrvInfo.ServerURLLocation, LockerID.ToString(), folderID.ToString(), Uri.EscapeDataString(userDefinedColumns)));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<FolderModel>(stream);
            }
        }

        /// <summary>
        /// Returns the list of folder IDs the server reports for the locker, which is passed as a
        /// LockerID header on a plain GET.
        /// </summary>
        public async System.Threading.Tasks.Task<List<int>> GetAllFolderIDs(FXServerConnMdl SrvInfo, int LockerID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetAllFolderIDs", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<int>>(stream);
            }
        }

        /// <summary>
        /// Searches a locker's folders one page at a time. Free text and paging go in the query
        /// string, while the deleted-folder filter, the index filters and the date range go in
        /// headers. With the defaults, it asks for page 1 with a page size of 50, excluding deleted
        /// folders and with IsContainsSearch off.
        /// </summary>
        public async System.Threading.Tasks.Task<List<FolderModel>> GetFolders(FXServerConnMdl SrvInfo, int LockerID, string UserDefinedColumns = "", string SearchingFor = "", int PageNumber = 1, int PageSize = 50, bool IsContainsSearch = false, ShowDeletedFolders showDeletedFolders = ShowDeletedFolders.NotDeleted, DateTime? SearchDateStart = null, DateTime? SearchDateEnd = null, List<SearchLabelModel> FolderIndexs = null, List<SearchLabelModel> DocumentIndexs = null)
        {
            // Applies the same blank-to-UserColumnNotDefined substitution as GetFolder.
            // UserDefinedColumns and SearchingFor must not be null: the first because of Trim, the
            // second because EscapeDataString rejects null.
            if (UserDefinedColumns.Trim() == "")
            {
                UserDefinedColumns = "UserColumnNotDefined";
            }

            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // Convert.ToInt32 turns the enum into its number, so ShowDeletedFolders.All is sent as
            // "2".
            stdReusable.standardHC.DefaultRequestHeaders.Add("ShowDeletedFolders", Convert.ToInt32(showDeletedFolders).ToString());
            // Newtonsoft serializes a null list as the text null, so both index headers are sent
            // even when no filter is given. A filled list becomes one JSON array inside a single
            // header value.
            stdReusable.standardHC.DefaultRequestHeaders.Add("FolderIndexs", Newtonsoft.Json.JsonConvert.SerializeObject(FolderIndexs));
            stdReusable.standardHC.DefaultRequestHeaders.Add("DocumentIndexs", Newtonsoft.Json.JsonConvert.SerializeObject(DocumentIndexs));
            // The range is sent only when both ends are set. A lone start or end date is dropped
            // without notice rather than sent as an open-ended range.
            if (SearchDateStart.HasValue && SearchDateEnd.HasValue)
            {
                // The "s" pattern with the invariant culture yields yyyy-MM-ddTHH:mm:ss text
                // whatever the machine's regional settings, and it carries no time zone part.
                stdReusable.standardHC.DefaultRequestHeaders.Add("SearchDateStart", SearchDateStart.Value.ToString("s", CultureInfo.InvariantCulture));
                stdReusable.standardHC.DefaultRequestHeaders.Add("SearchDateEnd", SearchDateEnd.Value.ToString("s", CultureInfo.InvariantCulture));
            }
            // PageNumber and PageSize are inserted as plain integers, and string.Format writes the
            // bool as "True" or "False". Only the two free-text values need EscapeDataString.
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder?LockerID={1}&UserDefinedColumns={2}&SearchingFor={3}&PageNumber={4}&PageSize={5}&IsContainsSearch={6}", SrvInfo.ServerURLLocation, LockerID.ToString(), Uri.EscapeDataString(UserDefinedColumns), Uri.EscapeDataString(SearchingFor), PageNumber, PageSize, IsContainsSearch));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                // Each call returns one page as a list of FolderModel. To walk all results, call
                // again with PageNumber increased.
                return stdReusable.DeserializeJsonFromStream<List<FolderModel>>(stream);
            }
        }

        /// <summary>
        /// Retrieves a list of folder labels (indexes) data.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="LockerID"></param>
        /// <param name="FolderID"></param>
        public async System.Threading.Tasks.Task<List<FolderLabelModel>> GetFolderLabelData(FXServerConnMdl SrvInfo, int LockerID, int FolderID)
        {
            //  These two lines clear anything that's in the HTTP Headers for purposes of Authorization and
            //  placing that information in here for our application server. It has to be done each time
            //  an HTTP Request is made to our application server
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The request goes to the GetFolderIndexData route with both IDs in the query string.
            // The labels come back as a JSON list of FolderLabelModel.
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetFolderIndexData?LockerID={1}&FolderID={2}", SrvInfo.ServerURLLocation, LockerID.ToString(), FolderID.ToString()));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FolderLabelModel>>(stream);
            }
        }

        /// <summary>
        /// Fetches label data for several folders in one GET. The locker ID goes in the query
        /// string and the folder IDs go as a JSON array in a header, so the IDs 3, 7 and 12 are
        /// sent as [3,7,12]. The header grows with the list, since nothing here splits it into
        /// batches.
        /// </summary>
        public async System.Threading.Tasks.Task<List<FolderLabelModel>> GetMultipleFoldersIndexes(FXServerConnMdl SrvInfo, int LockerID, List<int> FolderIDs)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("FolderIDs", Newtonsoft.Json.JsonConvert.SerializeObject(FolderIDs));
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/GetMultipleFoldersIndexes?LockerID={1}", SrvInfo.ServerURLLocation, LockerID.ToString()));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FolderLabelModel>>(stream);
            }
        }

        /// <summary>
        /// Adds a single folder label (Folder Index) to a single folder.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="FolderIdxMdl"></param>
        public async System.Threading.Tasks.Task<int> AddFolderIndex(FXServerConnMdl SrvInfo, FolderLabelModel FolderIdxMdl)
        {
            //  These two lines clear anything that's in the HTTP Headers for purposes of Authorization and
            //  placing that information in here for our application server. It has to be done each time
            //  an HTTP Request is made to our application server
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/AddFolderIndex", SrvInfo.ServerURLLocation));
            // The label model is posted as the JSON body, and the server's integer reply is
            // returned unchanged.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(FolderIdxMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        /// <summary>
        /// Creates a FenleNix Server Folder together with its folder indexes.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="Folder"></param>
        /// <param name="IndexList"></param>
        /// <param name="ImpersMdl"></param>
        public async System.Threading.Tasks.Task<int> CreateFolder(FXServerConnMdl SrvInfo, FolderModel Folder, List<FolderLabelModel> IndexList, ImpersonationModel ImpersMdl = null)
        {
            //  These two lines clear anything that's in the HTTP Headers for purposes of Authorization and
            //  placing that information in here for our application server. It has to be done each time
            //  an HTTP Request is made to our application server
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // Impersonation headers are optional, and each is added only when set: the two IDs
            // when above zero, the two timestamps when they have a value. A model with only
            // ImpersonatedCreatedByID = 5 therefore sends just that one header, and a null model
            // sends none.
            if (ImpersMdl != null)
            {
                if (ImpersMdl.ImpersonatedCreatedByID > 0) stdReusable.standardHC.DefaultRequestHeaders.Add("ImpersonatedCreatedByID", ImpersMdl.ImpersonatedCreatedByID.ToString());
                if (ImpersMdl.ImpersonatedModifiedByID > 0) stdReusable.standardHC.DefaultRequestHeaders.Add("ImpersonatedModifiedByID", ImpersMdl.ImpersonatedModifiedByID.ToString());
                // Nullable DateTime.ToString uses the current culture's default format, not the
                // invariant "s" form used in GetFolders, so the text sent depends on the machine's
                // regional settings.
                if (ImpersMdl.ImpersonatedCreatedOn.HasValue) stdReusable.standardHC.DefaultRequestHeaders.Add("ImpersonatedCreatedOn", ImpersMdl.ImpersonatedCreatedOn.ToString());
                if (ImpersMdl.ImpersonatedModifiedOn.HasValue) stdReusable.standardHC.DefaultRequestHeaders.Add("ImpersonatedModifiedOn", ImpersMdl.ImpersonatedModifiedOn.ToString());
            }
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/CreateFolder", SrvInfo.ServerURLLocation));
            // The folder and its index list are wrapped in one CreateEditFolderModel so both reach
            // the server in a single JSON body. The server's integer reply is returned unchanged.
            CreateEditFolderModel CreateFolderMdl = new CreateEditFolderModel();
            CreateFolderMdl.FolderMdl = Folder;
            CreateFolderMdl.FolderIndexes = IndexList;
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(CreateFolderMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        /// <summary>
        /// Sends the same wrapper shape as CreateFolder, but as a PUT to EditFolder and without
        /// impersonation headers. It returns the server's boolean reply.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> EditFolder(FXServerConnMdl SrvInfo, FolderModel Folder, List<FolderLabelModel> IndexList)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/EditFolder", SrvInfo.ServerURLLocation));
            CreateEditFolderModel CreateFolderMdl = new CreateEditFolderModel();
            CreateFolderMdl.FolderMdl = Folder;
            CreateFolderMdl.FolderIndexes = IndexList;
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(CreateFolderMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }

        /// <summary>
        /// Sends the whole list of SetFolderAttributesModel items as one JSON array in a single
        /// PUT, so several folders are covered by one request. An empty list is still sent, as [].
        /// </summary>
        public async System.Threading.Tasks.Task<bool> SetFolderSecurities(FXServerConnMdl SrvInfo, List<SetFolderAttributesModel> FolderAttributes)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/SetFolderSecurities", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(FolderAttributes));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }

        public async System.Threading.Tasks.Task<bool> SetFolderStatus(FXServerConnMdl SrvInfo, int Folder, FolderStatusTypeEnum FolderStatus, int UserID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The folder ID and the enum's integer value go in the query string; the cast makes
            // the query carry the status number rather than its name.
            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/SetFolderStatus?FolderID={1}&StatusID={2}", SrvInfo.ServerURLLocation, Folder, (int)FolderStatus));
            HttpContent content = new StringContent("SetFolderStatus");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }

        /// <summary>
        /// Restores a folder using the locker and folder IDs read from the model, sent in the query
        /// string of a DELETE request to the RestoreFolder route. FolderMdl must not be null.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> RestoreFolder(FXServerConnMdl SrvInfo, FolderModel FolderMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/Folder/RestoreFolder?LockerID={1}&FolderID={2}", SrvInfo.ServerURLLocation, FolderMdl.LockerID, FolderMdl.FolderID));
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                // A true result only means the status check returned; any response body is left
                // unread.
                return true;
            }
        }

        /// <summary>
        /// Sends the locker and folder IDs in the query string of a DELETE to RecycleFolder. It
        /// returns true once the status check returns, without reading the body.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> RecycleFolder(FXServerConnMdl SrvInfo, int LockerID, int FolderID)
        {
            //  These two lines clear anything that's in the HTTP Headers for purposes of Authorization and
            //  placing that information in here for our application server. It has to be done each time
            //  an HTTP Request is made to our application server
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/Folder/RecycleFolder?LockerID={1}&FolderID={2}", SrvInfo.ServerURLLocation, LockerID, FolderID));
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                return true;
            }
        }

        /// <summary>
        /// Takes LockerID and FolderID from the model and calls the integer overload, so both
        /// overloads share one request path. FolderMdl must not be null.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> RecycleFolder(FXServerConnMdl SrvInfo, FolderModel FolderMdl)
        {
            return await RecycleFolder(SrvInfo, FolderMdl.LockerID, FolderMdl.FolderID);
        }

        /// <summary>
        /// Follows the same shape as RecycleFolder but targets the DeleteFolder route and takes the
        /// IDs from the model. Any response body is ignored and true is returned after the status
        /// check.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> DeleteFolder(FXServerConnMdl SrvInfo, FolderModel FolderMdl)
        {
            //  These two lines clear anything that's in the HTTP Headers for purposes of Authorization and
            //  placing that information in here for our application server. It has to be done each time
            //  an HTTP Request is made to our application server
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/Folder/DeleteFolder?LockerID={1}&FolderID={2}", SrvInfo.ServerURLLocation, FolderMdl.LockerID, FolderMdl.FolderID));
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                return true;
            }
        }

        /// <summary>
        /// Uploads a file of folder rows for import into a locker, together with a column matchup
        /// definition, and returns the server's boolean reply. StreamContent reads FileAsStream
        /// from its current position, so a stream that has already been read needs rewinding before
        /// the call.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> InjestFolders(FXServerConnMdl SrvInfo, int LockerID, bool TopRowIsHeader, System.IO.Stream FileAsStream, List<FolderImportMatchupModel> MatchupDefinition, Action<long, long> TransferStatus)
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            // The part is named "file" and given a fresh GUID-based name ending in .txt. Each
            // upload therefore carries a different file name, and the caller's own file name is
            // not sent.
            content.Add(new StreamContent(FileAsStream), "file", string.Format("{0}.txt", Guid.NewGuid().ToString()));

            HttpContent MatchupDefinitionContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(MatchupDefinition));
            MatchupDefinitionContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The matchup list travels as a second, JSON-typed part named MatchupDefinition, next
            // to the file.
            content.Add(MatchupDefinitionContent, "MatchupDefinition");

            // The whole multipart body is handed to ProgressableStreamContent together with
            // TransferStatus. The request sends this wrapper, not the raw multipart content.
            stdReusable.ProgressableStreamContent pContent = new stdReusable.ProgressableStreamContent(content, TransferStatus);
            // This call uses HCWith1DayTimeout instead of standardHC, so it clears and sets that
            // client's default headers. The headers on standardHC are left as the last call set
            // them.
            stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Clear();
            stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // The header-row flag is sent as "1" or "0", the same style CopyMoveFolder uses for
            // IsMove.
            if (TopRowIsHeader)
            {
                stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Add("TopRowIsHeader", "1");
            }
            else
            {
                stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Add("TopRowIsHeader", "0");
            }
            stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());

            Uri FXServerURL = new Uri(string.Format("{0}/api/folder/ImportFolders", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = pContent;

            using (var response = await stdReusable.HCWith1DayTimeout.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                Stream stream = await response.Content.ReadAsStreamAsync();
                // The boolean is read only after the upload has finished sending and the status
                // check has returned.
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }
    }
}

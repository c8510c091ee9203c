namespace FenleNix.Platform {
    using FenleNix.Platform.Enums;
    using FenleNix.Platform.Models;
    using FenleNix.Platform.Models.Common;
    using FenleNix.Platform.Models.FlowProc;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public class stdFlowProc : stdTempleClass {

        /// <summary>
        /// Recall is sent as a PUT with a JSON content type but no body text, so FlowItemID in a
        /// header is the only input the server gets.
        /// </summary>
        public async Task<Boolean> RecallFlowProcItem(FXServerConnMdl SrvInfo, Int32 FlowItemID) {
            // The client is shared by every call in this class, and Add appends rather than
            // replaces, so headers are cleared first. Without this, a second call would carry two
            // FlowItemID values.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("FlowItemID", FlowItemID.ToString());
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/RecallFlowProcItem", SrvInfo.ServerURLLocation));
            var content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                // The status is checked before the body is read, so a failed call never reaches
                // deserialization.
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                // The Boolean comes from the response body, not from the status code.
                return stdReusable.DeserializeJsonFromStream<Boolean>(stream);
            }
        }

        /// <summary>
        /// This GET carries no parameters besides authorization. The server decides which items are
        /// eligible.
        /// </summary>
        public async Task<List<FlowProcItemModel>> GetFlowProcItemEligibleRecall(FXServerConnMdl SrvInfo) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/GetFlowProcsItemEligibleRecall", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FlowProcItemModel>>(stream);
            }
        }


        /// <summary>
        /// This proc retrieves all flow proc items (subjects) in the database.   
        /// These will be the subjects (flow proc items), the top level records that users interact with 
        /// to send a new "flow", for example, a file cabinet document, between the different
        /// users or groups in the system.  
        /// 
        /// This proc does not retrieve all of the flow proc sendto's and trace for these items, which do retrieve 
        /// the "items in transit" between the users and groups in the system
        /// 
        /// </summary>
        public async Task<List<FlowProcItemModel>> GetFlowProcItems(FXServerConnMdl SrvInfo) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/GetFlowProcItems", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FlowProcItemModel>>(stream);
            }
        }


        /// <summary>
        /// SearchDaysBack and SearchID travel as headers, so the server reads them from headers and
        /// not from the query string.
        /// </summary>
        public async Task<List<FlowProcItemModel>> GetFlowProcItemsUsrMgmt(FXServerConnMdl SrvInfo, Int32 SearchDaysBack, Int32 SearchUserID, Boolean IsGroup = false) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("SearchDaysBack", SearchDaysBack.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("SearchID", SearchUserID.ToString());
            // This endpoint takes the group flag as "1" or "0", while MoveRoutedItem takes "true"
            // or "false". Each endpoint needs its own encoding.
            stdReusable.standardHC.DefaultRequestHeaders.Add("IsSearchIDAGroup", IsGroup ? "1" : "0");
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/GetFlowProcItemsUsrMgmt", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FlowProcItemModel>>(stream);
            }
        }


        /// <summary>
        /// The method name says Tracking but the route is GetFlowProcTraceItems. Keep the route as
        /// it is even if the method is renamed.
        /// </summary>
        public async Task<List<FlowProcTrackingItem>> GetFlowProcTrackingItems(FXServerConnMdl SrvInfo, Int32 FlowItemID) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("FlowItemID", FlowItemID.ToString());
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/GetFlowProcTraceItems", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FlowProcTrackingItem>>(stream);
            }
        }


        /// <summary>
        /// This sets the workflow status of a workflow item to the given status.
        /// </summary>
        public async Task<Boolean> SetFlowProcItemStatus(FXServerConnMdl SrvInfo, Int32 FlowItemID, FlowProcStatusEnum ItemStatus) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("FlowItemID", FlowItemID.ToString());
            // The enum goes out as its underlying number, so reordering or renumbering
            // FlowProcStatusEnum changes what the server receives.
            stdReusable.standardHC.DefaultRequestHeaders.Add("ItemStatus", ((Int32)ItemStatus).ToString());
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/SetFlowProcItemStatus", SrvInfo.ServerURLLocation));
            // The body is a serialized JSON string literal. The inputs travel only in the headers
            // above.
            var content = new StringContent(JsonConvert.SerializeObject(""));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<Boolean>(stream);
            }
        }


        /// <summary>
        /// 
        /// This is the proc that "claims" an item in an inbox.  
        /// A few things happen in this proc:
        /// 
        /// 1.) The flow proc sendto is updated:
        ///     The sendto is marked with the notedbody, and date claimed, and 
        ///     status update.
        ///         
        /// 2.) A new entry in the flow proc note's is generated
        /// 3.) A new entry in the flow proc trace item is generated
        /// 
        /// 
        /// </summary>
        public async Task<Boolean> ClaimFlowProcItem(FXServerConnMdl SrvInfo, FlowProcItemModel FlowProcItemMdl) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/ClaimFlowProcItem", SrvInfo.ServerURLLocation));
            // The whole model is serialized as the body, so property names on FlowProcItemModel
            // are part of the wire contract with the server.
            var content = new StringContent(JsonConvert.SerializeObject(FlowProcItemMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<Boolean>(stream);
            }
        }


        /// <summary>
        /// This proc is used to add a new item to a users inbox, supplying a flowProcSendTo Item.type 
        /// 
        /// The new item is then MOVED by this proc to the user (or group folder)
        /// 
        /// Internally, the system's central Move proc is used to prevent duplication of code.  
        /// As a result this proc is followed by a move code (that also sends email notifications).
        /// </summary>
        public async Task<Int32> AddRoutedItem(FXServerConnMdl SrvInfo, Int32 LockerID, Int32 FolderID, Int32 DocumentID, Int32 CurrentlyWithID, FlowProcSendToItem.FlowProcSendToItemTypeEnum CurrentlyWithType, String NoteBody) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("FolderID", FolderID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("CurrentlyWithID", CurrentlyWithID.ToString());
            // The send-to type goes out as its numeric value, so the enum's numbering must match
            // the server's.
            stdReusable.standardHC.DefaultRequestHeaders.Add("CurrentlyWithType", ((Int32)CurrentlyWithType).ToString());
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/AddRoutedItem", SrvInfo.ServerURLLocation));
            // NoteBody is sent as a JSON string, so hello goes out as "hello" with quotes and any
            // embedded quotes escaped.
            var content = new StringContent(JsonConvert.SerializeObject(NoteBody));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // This is a POST, unlike the other routing edits which use PUT. It returns an Int32
            // read from the body.
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                // A body that is not an integer fails here, after the status check has already
                // passed.
                return stdReusable.DeserializeJsonFromStream<Int32>(stream);
            }
        }


        /// <summary>
        /// This procedure (among other things) moves a new item into the receipient's inbox / sendto folder
        /// </summary>
        public async Task<Boolean> MoveRoutedItem(FXServerConnMdl SrvInfo, Int32 FlowItemID, Int32 FromUserID, Int32 MoveToID, Boolean IsMoveToIDAGroup, FlowProcMoveTypeEnum FlowProcMoveType, String NoteBody = "", Boolean IsMoveViaFlowProcUserMgmt = false, Boolean SendEmailNotify = true) {
            // Nine headers are set below on the shared client, so the Clear matters most here.
            // Leftovers from an earlier call would mix with these values.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("FlowItemID", FlowItemID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("FromUserID", FromUserID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("MoveToID", MoveToID.ToString());
            // Convert.ToInt32 gives the enum's underlying number, so FlowProcMoveType 2 goes out
            // as the header value "2".
            stdReusable.standardHC.DefaultRequestHeaders.Add("FlowProcMoveType", Convert.ToInt32(FlowProcMoveType).ToString());
            // Booleans are written as lowercase "true" or "false" strings for this endpoint, not
            // as Boolean.ToString's "True" or "False".
            var CurrentlyWithGroupHeaderValue = "false";
            if (IsMoveToIDAGroup) {
                CurrentlyWithGroupHeaderValue = "true";
            }
            stdReusable.standardHC.DefaultRequestHeaders.Add("IsMoveToIDAGroup", CurrentlyWithGroupHeaderValue);
            var IsMoveViaFlowProcUserMgmtHeaderValue = "false";
            if (IsMoveViaFlowProcUserMgmt) {
                IsMoveViaFlowProcUserMgmtHeaderValue = "true";
            }
            stdReusable.standardHC.DefaultRequestHeaders.Add("IsMoveViaFlowProcUserMgmt", IsMoveViaFlowProcUserMgmtHeaderValue);
            // SendEmailNotify defaults to true, so callers must pass false explicitly to suppress
            // notification.
            var SendEmailNotifyHeaderValue = "false";
            if (SendEmailNotify) {
                SendEmailNotifyHeaderValue = "true";
            }
            stdReusable.standardHC.DefaultRequestHeaders.Add("SendEmailNotify", SendEmailNotifyHeaderValue);
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/MoveRoutedItem", SrvInfo.ServerURLLocation));
            // The default empty NoteBody is still serialized and sent as a JSON string body.
            var content = new StringContent(JsonConvert.SerializeObject(NoteBody));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<Boolean>(stream);
            }
        }


        /// <summary>
        /// This retrieves a list of transit "send to" locations, which are used to gather data on what items are currently 
        /// in transit between users and groups.  "sendTo's" are locations where "items" are moved around between
        /// recipients of a "flowProc" (process of a resource to another user or group in the system). Flow processes
        /// can have the resource reversed, which results in a response, sent to recipients of the same flow. 
        /// 
        /// Because the workflow process can have many sends and responses (back and forth between two users, or many users) 
        /// depending on the complexity, it is necessary to see the status of each send-to currently associated with a particular flow.  
        /// 
        /// SendToObjects are usually retrieved in conjunction with a root "subject" of the flow.  The subject, and deatils
        /// of a flowProc can be obtained by the process GetFlowProcItems.
        /// 
        /// Additionally, each flow contains a "trace" which allows you to get the history of the 
        /// complete flow, listing each action taken by the security principal. The procedure GetFlowProcTrackingItems
        /// retrieves this trace.
        /// 
        /// </summary>
        public async Task<List<FlowProcSendToItem>> GetFlowProcSendToItems(FXServerConnMdl SrvInfo) {
            // Every send-to is returned in one call with no filter parameters, so the list size
            // depends only on the server.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/FlowProc/GetFlowProcSendToItems", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FlowProcSendToItem>>(stream);
            }
        }


    }
}

/*
 * Calls the server's group endpoints to read one group, all groups or a group's users, and to
 * create, edit or delete groups or add users to a group. Every method sets the caller's token as
 * the Authorization default header on the shared stdReusable.standardHC client, builds a URL from
 * SrvInfo.ServerURLLocation, sends the request, and passes the response to
 * FXContent.EnsureSuccessStatusCodeOverride before using it. The reads and both POSTs deserialize
 * the body stream through stdReusable.DeserializeJsonFromStream, while the PUT and the DELETE
 * return true once the status check returns. AddGroup and AddUsersToUserGroupList set the token
 * without clearing the other default headers first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

using System.Threading.Tasks;
using Newtonsoft.Json;

using FenleNix.Platform.Models;
using FenleNix.Platform.Models.Common;

namespace FenleNix.Platform
{
    public class stdGroups : stdTempleClass  
    {
        /// <summary>
        /// groupID is placed in the query string, so an ID of 7 gives
        /// ServerURLLocation/api/group/GetGroup?GroupID=7.
        /// </summary>
        public async Task<GroupModel> GetGroup(FXServerConnMdl SrvInfo, int groupID)
        {
            // Default headers are shared by every caller of standardHC on this thread; clearing first drops
            // whatever a previous call left before this user's token is set.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // The header value is the scheme name as written, a space, then the token, so a token
            // abc is sent as fauthorzationschemex abc.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex" , SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/group/GetGroup?GroupID={1}", SrvInfo.ServerURLLocation, groupID));

            // send a GET request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            // The Authorization header comes from the client defaults set above, not from this
            // request message, so it has to be in place before this call runs.
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // The body is read inside the using block so it is consumed before the response is
                // disposed.
                var stream = await response.Content.ReadAsStreamAsync();
                var data = stdReusable.DeserializeJsonFromStream<GroupModel>(stream);
                return data; 
            }
        }


        /// <summary>
        /// Lists all groups with a GET on the bare /api/group path. AddGroup uses the same path
        /// with POST, and DeleteGroup uses it with DELETE plus a GroupID, so the HTTP method alone
        /// picks the action.
        /// </summary>
        public async Task<List<GroupModel>> GetGroups(FXServerConnMdl SrvInfo)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/group", SrvInfo.ServerURLLocation));

            // send a GET request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();
                var data = stdReusable.DeserializeJsonFromStream<List<GroupModel>>(stream);
                return data;
            }
        }

        /// <summary>
        /// GroupID is placed in the query string, and the body is read as a JSON array of
        /// UserInformationModel.
        /// </summary>
        public async Task<List<UserInformationModel>> GetUsersInGroup(FXServerConnMdl SrvInfo, int GroupID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/group/GetUsersInGroup?GroupID={1}", SrvInfo.ServerURLLocation, GroupID));

            // send a GET request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();
                var data = stdReusable.DeserializeJsonFromStream<List<UserInformationModel>>(stream);
                return data;
            }
        }

        /// <summary>
        /// Returns the int that the server writes as the response body. For example, a body of 42
        /// yields 42.
        /// </summary>
        public async Task<int> AddGroup(FXServerConnMdl SrvInfo, GroupModel GroupMdl)
        {
            // Only Authorization is replaced here. Default headers that earlier calls set on the
            // shared client stay in place and are sent as well.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/group", SrvInfo.ServerURLLocation));

            // StringContent starts with a text/plain content type, and the next line replaces it
            // so the body is labelled as JSON.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(GroupMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
 
            // send a POST request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            // The serialized model goes out only because it is attached to this request message.
            request.Content = content;
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();
                // The body has to be a bare JSON number to deserialize into Int32.
                var data = stdReusable.DeserializeJsonFromStream<Int32>(stream);
                return data;

            }
        }

        /// <summary>
        /// Sends the whole CreateEditUserGroup model as a PUT and never reads the response body.
        /// The only value this method returns is true, so a failed request shows up only through
        /// what EnsureSuccessStatusCodeOverride does.
        /// </summary>
        public async Task<Boolean> EditGroup(FXServerConnMdl SrvInfo, CreateEditUserGroup CreateEditGroupMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/group/EditGroup", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(CreateEditGroupMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
     
            // send a PUT request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                return true;
            }
        }

        /// <summary>
        /// Only GroupMdl.GroupID is used, and no body is sent. For example, an ID of 7 gives a
        /// DELETE on ServerURLLocation/api/group?GroupID=7.
        /// </summary>
        public async Task<Boolean> DeleteGroup(FXServerConnMdl SrvInfo, GroupModel GroupMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/group?GroupID={1}", SrvInfo.ServerURLLocation, GroupMdl.GroupID));

            // send a DELETE request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                // As in EditGroup, true is returned as soon as the status check returns.
                return true;
            }
        }

        /// <summary>
        /// Posts the CreateEditUserGroup model and, unlike EditGroup, returns the Boolean the
        /// server writes in the body, so a request with a success status can still yield false.
        /// </summary>
        public async Task<Boolean> AddUsersToUserGroupList(FXServerConnMdl SrvInfo, CreateEditUserGroup createEditUserGroup)
        {

            // As in AddGroup, the default headers are not cleared before the token is set.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(string.Format("{0}/api/group/AddUsersToUserGroupList", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(createEditUserGroup));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // send a Post request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;

            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                // The body has to be a bare JSON true or false to deserialize into Boolean.
                var data = stdReusable.DeserializeJsonFromStream<Boolean>(stream);
                return data;
            }
        }
 


    }
}

/*
 * Wraps the server's category endpoints. Each call rebuilds the default headers on the shared
 * client stdReusable.standardHC and carries its arguments as request headers rather than in the
 * URL or body. It then sends one request to a path under SrvInfo.ServerURLLocation and hands the
 * response to FXContent.EnsureSuccessStatusCodeOverride before anything else. GetCategories and
 * AddCategory pass the body to stdReusable.DeserializeJsonFromStream, while EditCategory and
 * DeleteCategory return a fixed true. The headers live on a client shared with the other std
 * classes, so the clear-then-add steps must come before SendAsync in every method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenleNix.Platform.Models;
using System.Net.Http;
using System.Net.Http.Headers;

namespace FenleNix.Platform
{
    public class stdCategories : stdTempleClass
    {
        public async Task<List<CategoryModel>> GetCategories(Models.Common.FXServerConnMdl SrvInfo, int LockerID)
        {
            // Clear comes first because Add appends to any value already present. Without it, a
            // LockerID or CategoryName left by an earlier call would be sent alongside this one.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The locker number travels as header text; LockerID 7 is sent as "7".
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());

            // The base is joined with a literal slash, so it should be an absolute address with no
            // trailing slash. new Uri throws UriFormatException for a relative string.
            var FXServerURL = new Uri(string.Format("{0}/api/Category/GetCategories", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<List<CategoryModel>>(stream);
            }
        }

        public async Task<int> AddCategory(Models.Common.FXServerConnMdl SrvInfo, string CategoryName, int LockerID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("CategoryName", CategoryName);
            stdReusable.standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Category/AddCategory", SrvInfo.ServerURLLocation));

            // The body is a zero-length string whose only job is to give the POST a JSON content
            // type, since the name and locker go in headers.
            HttpContent content = new StringContent("")
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL)
            {
                Content = content
            };

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                // The reply is handed to DeserializeJsonFromStream as a bare integer, not an
                // object.
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        public async Task<bool> EditCategory(Models.Common.FXServerConnMdl SrvInfo, int CategoryID, string CategoryName)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("CategoryID", CategoryID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("CategoryName", CategoryName);

            var FXServerURL = new Uri(string.Format("{0}/api/Category/EditCategory", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent("")
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL)
            {
                Content = content
            };

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // The response body is never read; true is returned once the status check returns.
                return true;
            }
        }

        public async Task<bool> DeleteCategory(Models.Common.FXServerConnMdl SrvInfo, int CategoryID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("CategoryID", CategoryID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Category/DeleteCategory", SrvInfo.ServerURLLocation));

            // DELETE is sent with no content at all, and CategoryID is carried only by the header
            // added above.
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }
        }
    }
}

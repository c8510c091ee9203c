/*
 * Reads and writes per-user settings on the server: the missing-item filter list and single
 * options looked up by key. Every method follows the same sequence on the shared
 * stdReusable.standardHC client. It clears the default headers, sets authorization from SrvInfo,
 * adds any call-specific header, sends, passes the response to
 * FXContent.EnsureSuccessStatusCodeOverride, then deserializes the JSON body. Per-call values such
 * as OptionKey go into the client's default headers, so the Clear at the start of each method is
 * what stops them carrying into the next request.
 */
using FenleNix.Platform.Models.Common;
using System;
using FenleNix.Platform.Models.Settings;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using FenleNix.Platform.Models.Reports;

namespace FenleNix.Platform
{
    public class stdUserSettings : stdTempleClass {
        
        #region "Missing Item Filters"

        /// <summary>
        /// POSTs the whole filter list as a JSON array and returns the server's boolean reply; an
        /// empty list is still sent, as [].
        /// </summary>
        public async Task<bool> SetMissingItemFilters(FXServerConnMdl SrvInfo, List<ItemsNotInFolderModel> Filters)
        {
            //setup the request headers
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //setup the web location
                Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/UserSettings/SetMissingItemFilters");

            //setup the input
                HttpContent content = new StringContent(JsonConvert.SerializeObject(Filters));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //setup the request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
                request.Content = content;

            // The body stream is read inside the using block because the response is disposed when
            // the block ends.
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response); 

                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }

        /// <summary>
        /// Sends a GET with no body; the reply is a JSON list deserialized into
        /// ItemsNotInFolderModel items.
        /// </summary>
        public async Task<List<ItemsNotInFolderModel>> GetMissingItemFilters(FXServerConnMdl SrvInfo)
        {
            //setup the request headers
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //setup the web location
                Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/UserSettings/GetMissingItemFilters");

            //setup the request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response); 

                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<ItemsNotInFolderModel>>(stream);
            }
        }

        #endregion

        #region "User Options"
    
        /// <summary>
        /// The key travels in an OptionKey header, not in the URL, and the reply is deserialized
        /// into a single UserSettingsModel.
        /// </summary>
        public async Task<UserSettingsModel> GetOption(FXServerConnMdl SrvInfo, string OptionKey)
        {
            //setup the request headers
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
                // headers specific to this method
                stdReusable.standardHC.DefaultRequestHeaders.Add("OptionKey", OptionKey.ToString());

            //setup the web location
                Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/UserSettings/GetOption");

            //setup the request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response); 

                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<UserSettingsModel>(stream);
            }
        }

        /// <summary>
        /// Writes one option by POSTing the serialized UserSettingsModel, then returns the server's
        /// boolean reply.
        /// </summary>
        public async Task<bool> SetOption(FXServerConnMdl SrvInfo, UserSettingsModel OptionMdl)
        {
            //setup the request headers
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //setup the web location
                Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/UserSettings/SetOption");

            //setup the input
                HttpContent content = new StringContent(JsonConvert.SerializeObject(OptionMdl));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //setup the request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
                request.Content = content;

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response); 

                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }
    
        #endregion
    }   
}

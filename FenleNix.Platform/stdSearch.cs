/*
 * Sends the two global search requests to the server and returns their combined results. Each
 * method clears and refills the default headers of the shared client stdReusable.standardHC,
 * builds the URL from SrvInfo.ServerURLLocation, and PUTs the input model as JSON. It passes the
 * response to FXContent.EnsureSuccessStatusCodeOverride before deserializing the body. The base
 * stdTempleClass constructor calls stdReusable.InitTheHC, so that call has run before either
 * method can be used on an instance.
 */
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.GlobalSearch;
using FenleNix.Platform.Models.Reports;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    public class stdSearch : stdTempleClass
    {
        #region "Global Folder Search"

        /// <summary>
        /// Runs a folder-wide search: GFSMdl is serialized with Newtonsoft.Json, PUT to
        /// api/search/GetGlobalFolderSearch, and the JSON reply is read into a
        /// GlobalResultsCombinedModel.
        /// </summary>
        public async Task<GlobalResultsCombinedModel> GetGlobalFolderSearch(FXServerConnMdl SrvInfo, GFSInputModel GFSMdl)
        {
            //setup the request headers
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                // Clearing first keeps headers added by other calls on the shared client, such as
                // OptionKey or DocumentID, out of this request; the Authorization header pairs a
                // fixed scheme name with SrvInfo.AuthorizationItm as its parameter.
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //setup the web location
                Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/search/GetGlobalFolderSearch");

            //setup the input
                HttpContent content = new StringContent(JsonConvert.SerializeObject(GFSMdl));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //setup the request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
                request.Content = content;

            // The response is disposed when this block ends, so the body stream has to be read and
            // deserialized inside it.
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response); 

                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<GlobalResultsCombinedModel>(stream);
            }
        }

        #endregion

        #region "Global Document Search"

        /// <summary>
        /// Same request shape as the folder search, but GDSMdl goes to
        /// api/search/GetGlobalDocumentSearch; both methods return the same result type.
        /// </summary>
        public async Task<GlobalResultsCombinedModel> GetGlobalDocumentSearch(FXServerConnMdl SrvInfo, GDSInputModel GDSMdl)
        {
            //setup the request headers
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //setup the web location
                Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/search/GetGlobalDocumentSearch");

            //setup the input
                HttpContent content = new StringContent(JsonConvert.SerializeObject(GDSMdl));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //setup the request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
                request.Content = content;

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response); 

                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<GlobalResultsCombinedModel>(stream);
            }
        }

        #endregion
    }
}

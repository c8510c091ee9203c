using FenleNix.Platform.Models;
using static FenleNix.Platform.stdReusable;
using FenleNix.Platform.Models.Common;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;

namespace FenleNix.Platform
{
	/// <summary>
	/// Wraps the storage endpoints. Every call resets the shared client's default headers before it
	/// sends, so no earlier call's auth or filters leak into it.
	/// </summary>
	public class stdStorage : stdTempleClass
    {
        /// <summary>
        /// Gets all the stores configured for this server.
        /// </summary>
        /// <returns></returns>
        public async Task<List<StorageModel>> GetStores(FXServerConnMdl SrvInfo)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // Stores are listed, added and edited at the same path and told apart only by HTTP
            // method, so this path must stay in step with AddStore and EditStore.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "storage"));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            // The request message is never disposed here; only the response is released when this
            // block ends.
            using (HttpResponseMessage response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    // An empty array in the body yields an empty list; a body of null yields null,
                    // not an empty list.
                    return DeserializeJsonFromStream<List<StorageModel>>(stream);
                }
            }

        }

        /// <summary>
        /// Add a new store.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> AddStore(FXServerConnMdl SrvInfo, StorageModel StorageMdl)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "storage"));

            //Setup our HttpContent
            HttpContent content = new StringContent(JsonConvert.SerializeObject(StorageMdl));
            // The server reads the body as JSON, so the content type must say so or model binding
            // may see no store.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Setup our request type.
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // True is returned only after the status check passes; a failed call throws rather
                // than returning false.
                return true;
            }

        }

        /// <summary>
        /// Edit a existing store.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> EditStore(FXServerConnMdl SrvInfo, StorageModel StorageMdl)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "storage"));

            //Setup our HttpContent
            HttpContent content = new StringContent(JsonConvert.SerializeObject(StorageMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Setup our request type.
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }

        }

        /// <summary>
        /// Delete a existing store.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DeleteStore(FXServerConnMdl SrvInfo, StorageModel StoreMdl)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // The store to remove is named twice, once by StorageID in the query and again inside
            // the JSON body, so both must carry the same id.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}?StorageID={2}", SrvInfo.ServerURLLocation, "storage", StoreMdl.StorageID));

            //Setup our HttpContent
            HttpContent content = new StringContent(JsonConvert.SerializeObject(StoreMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Setup our request type.
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            request.Content = content;

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }

        }
    }
}

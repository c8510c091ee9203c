/*
 * Fetches contact data from the server over HTTP. Both methods clear the default headers on the
 * shared stdReusable.standardHC client, set the caller's token as the Authorization header, send a
 * GET to an endpoint under SrvInfo.ServerURLLocation, pass the response to
 * FXContent.EnsureSuccessStatusCodeOverride, and deserialize the body stream with
 * stdReusable.DeserializeJsonFromStream. The headers live on a shared client, so this
 * clear-then-set step has to come right before each send.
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
using FenleNix.Platform.Models.Contact;

namespace FenleNix.Platform
{
    public class stdContacts : stdTempleClass
    {
        /// <summary>
        /// The URL carries no identifier or query string, so the authorization token is the only
        /// thing in this request that varies from one caller to another.
        /// </summary>
        public async Task<ContactModel> GetContact(FXServerConnMdl SrvInfo)
        {
            // Clearing first drops any default headers another method left on the shared client,
            // so only this caller's Authorization header goes out.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // The base is joined with a slash, so a base of X/app gives
            // X/app/api/contact/GetContact.
            Uri FXServerURL = new Uri(string.Format("{0}/api/contact/GetContact", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(this));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // send a GET request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            // The stream is read and deserialized inside the using block because the body belongs
            // to the response that is disposed at its end.
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();
                var data = stdReusable.DeserializeJsonFromStream<ContactModel>(stream);
                return data;
            }
        }

        /// <summary>
        /// Follows the same steps as GetContact against the GetContacts endpoint, but reads the
        /// body as a JSON array into a list.
        /// </summary>
        public async Task<List<ContactModel>> GetContacts(FXServerConnMdl SrvInfo)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/contact/GetContacts", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(this));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // send a GET request
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();
                var data = stdReusable.DeserializeJsonFromStream<List<ContactModel>>(stream);
                return data;
            }
        }
    }
}

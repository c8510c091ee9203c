/*
 * Sends a folder ingest batch to the server's linq InjestData endpoint. The shared client's
 * headers are reset to just the authorization value, and the InjestFolderDataModel is serialized
 * into a JSON POST body. The response goes through FXContent.EnsureSuccessStatusCodeOverride
 * before its body is handed to stdReusable.DeserializeJsonFromStream.
 */
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.FXLinq;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.Mgmt;

namespace FenleNix.Platform
{
    public class stdLinq : stdTempleClass
    {
        public async Task<bool> CreateOrUpdateFolders(Models.Common.FXServerConnMdl SrvInfo, InjestFolderDataModel DataToInjest)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/linq/InjestData", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(DataToInjest))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL)
            {
                Content = content
            };

            //send it
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                // This bool comes from the server's reply, unlike the constant true of the edit
                // calls, so false can come back after the status check.
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }
    }
}

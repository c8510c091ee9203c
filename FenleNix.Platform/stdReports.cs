/*
 * Runs the server's missed-items report. The FindMissItemsModel criteria go out as a JSON body on
 * a PUT to Reports/FindMissedItems. After FXContent.EnsureSuccessStatusCodeOverride, the reply is
 * handed to stdReusable.DeserializeJsonFromStream as a list of FolderModel.
 */
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.FXLinq;
using FenleNix.Platform.Models.Mgmt;
using FenleNix.Platform.Models.Reports;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    public class stdReports : stdTempleClass
    {
        public async Task<List<FolderModel>> FindMissingDocuments(Models.Common.FXServerConnMdl SrvInfo, FindMissItemsModel FindMissItemsMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/Reports/FindMissedItems", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(FindMissItemsMdl))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            // PUT is used because the criteria travel as a request body. The shared client's
            // headers carry only the authorization value here.
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL)
            {
                Content = content
            };
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<List<FolderModel>>(stream);
            }
        }
    }
}

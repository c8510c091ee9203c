/*
 * Searches for districts through the server's DistrictForms API and returns the matches as a list.
 * GetDistricts clears the shared HttpClient's default headers, sends the search text and state
 * abbreviation as headers on a GET, checks the response with
 * FXContent.EnsureSuccessStatusCodeOverride and reads the JSON body as a list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;

namespace FenleNix.Platform.Models.WebTransferRequests
{
    public class DistrictsModel : stdTempleClass
    {
        public int DistrictID { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public string County { get; set; }

        public async Task<List<DistrictsModel>> GetDistricts(String FenleNixServerURL, string SearchValue, String StateAbbr)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // Both values are trimmed before they are sent, so a null SearchValue or StateAbbr
            // throws NullReferenceException here, before any request goes out.
            stdReusable.standardHC.DefaultRequestHeaders.Add("SearchValue", SearchValue.Trim());
            stdReusable.standardHC.DefaultRequestHeaders.Add("StateAbbr", StateAbbr.Trim());

            Uri FXServerURL = new Uri(String.Format("{0}/api/DistrictForms/GetDistricts", FenleNixServerURL));

            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<List<DistrictsModel>>(stream);
            }
        }
    }
}

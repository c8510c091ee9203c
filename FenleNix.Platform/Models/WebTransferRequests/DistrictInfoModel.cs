/*
 * Fetches a district's banner and contact details from the server's DistrictForms API.
 * GetDistrictInfo clears the shared HttpClient's default headers, sends the district ID as a
 * header on a GET, checks the response with FXContent.EnsureSuccessStatusCodeOverride and returns
 * a new object read from the JSON body.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;

namespace FenleNix.Platform.Models.WebTransferRequests
{
    public class DistrictInfoModel : stdTempleClass
    {
        public int DistrictID { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string BannerName { get; set; }

        public string BannerTitle { get; set; }
        public string SchoolYear { get; set; }
        public string BannerAddress { get; set; }
        public string BannerCityStateZip { get; set; }

        /// <summary>
        /// The header takes the DistrictID parameter, not this object's property, and the result is
        /// a separate instance, so this object is left unchanged.
        /// </summary>
        public async Task<DistrictInfoModel> GetDistrictInfo(String FenleNixServerURL, int DistrictID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // No Authorization header is set, so after the clear DistrictID is the only default
            // header sent with this request.
            stdReusable.standardHC.DefaultRequestHeaders.Add("DistrictID", DistrictID.ToString().Trim());

            Uri FXServerURL = new Uri(String.Format("{0}/api/DistrictForms/GetDistrictInfo", FenleNixServerURL));

            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<DistrictInfoModel>(stream);
            }
        }
    }
}

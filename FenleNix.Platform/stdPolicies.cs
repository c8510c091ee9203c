/*
 * Reads and writes server policies through the policy endpoints. GetPolicy fetches one policy
 * chosen by enum, GetPolicies fetches all of them as a list, and SetPolicies sends a whole list
 * back with PUT. Each call resets the shared client's default headers first and runs the response
 * through FXContent.EnsureSuccessStatusCodeOverride. It then hands the body to
 * stdReusable.DeserializeJsonFromStream.
 */
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.Mgmt;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    public class stdPolicies : stdTempleClass
    {
        public async Task<PolicyModel> GetPolicy(Models.Common.FXServerConnMdl SrvInfo, PolicyModel.PoliciesEnum Policy)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // Enum.ToString sends the member's name, not its number, so a member named X is sent
            // as "X". A value with no named member is sent as its numeric text.
            stdReusable.standardHC.DefaultRequestHeaders.Add("PolicyName", Policy.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/policy/GetPolicy", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<PolicyModel>(stream);
            }
        }

        public async Task<List<PolicyModel>> GetPolicies(Models.Common.FXServerConnMdl SrvInfo)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/policy/GetPolicies", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                // No PolicyName header is added here, which leaves only authorization on the
                // request.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<List<PolicyModel>>(stream);
            }
        }
        /// <summary>
        /// The list is written as a JSON array in the body. It uses the same PolicyModel shape
        /// GetPolicies returns, so a read-edit-write cycle needs no conversion.
        /// </summary>
        public async Task<bool> SetPolicies(Models.Common.FXServerConnMdl SrvInfo, List<PolicyModel> Policies)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/policy/SetPolicies", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(Policies))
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

                var stream = await response.Content.ReadAsStreamAsync();

                // The result is the bool read from the reply, not a constant, so false can come
                // back even after the status check passes.
                return stdReusable.DeserializeJsonFromStream<bool>(stream);
            }
        }
    }
}

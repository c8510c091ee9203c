/*
 * Calls a server's vault API to list, add, rename and delete vaults. Each method resets the shared
 * client's default headers and sets the custom-scheme Authorization header from SrvInfo. It then
 * sends to a URL built from SrvInfo.ServerURLLocation and checks the status with
 * FXContent.EnsureSuccessStatusCodeOverride. Apart from the list call, arguments go out as extra
 * default headers on the shared client rather than in a body or query string. The Clear at the
 * start of each call is what keeps one call's header values out of the next.
 */
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
namespace FenleNix.Platform
{
    public class stdVaults : stdTempleClass
    {
        /// <summary>
        /// Sends a GET with no arguments besides authorization and deserializes the body as a list
        /// of vaults.
        /// </summary>
        public async Task<List<VaultModel>> GetAllVaults(FXServerConnMdl SrvInfo)
        {

            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/vault/GetAllVaults",
                                                            SrvInfo.ServerURLLocation));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<VaultModel>>(stream);
            }
        }

        //Add Vault.
        public async Task<int> AddVault(FXServerConnMdl SrvInfo, string VaultName)
        {

            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The name is set as a default header, so it stays on the shared client after this
            // call until the next Clear.
            stdReusable.standardHC.DefaultRequestHeaders.Add("VaultName", VaultName);

            Uri FXServerURL = new Uri(string.Format("{0}/api/vault/AddVault",
                                                            SrvInfo.ServerURLLocation));

            // The POST body is empty, and the JSON content type is set even though the vault name
            // travels only in the header.
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                // The body is read as a bare JSON number; a body of 42 yields 42.
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }//END OF METHOD



        //Edit Vault
        public async Task<Boolean> EditVault(FXServerConnMdl SrvInfo,int VaultID, string VaultName)
        {

            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The ID goes out as its decimal text; for example, VaultID 12 is sent as the header
            // value 12.
            stdReusable.standardHC.DefaultRequestHeaders.Add("VaultID", VaultID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("VaultName", VaultName);

            Uri FXServerURL = new Uri(string.Format("{0}/api/vault/EditVault",
                                                            SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // The response body is never read, and true is returned whenever the status check
                // returns.
                return true;
            }
        }//END OF METHOD



        //Delete Vault
        public async Task<Boolean> DeleteVault(FXServerConnMdl SrvInfo, int VaultID)
        {

            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("VaultID", VaultID.ToString());
            
            Uri FXServerURL = new Uri(string.Format("{0}/api/vault/DeleteVault",
                                                            SrvInfo.ServerURLLocation));

            // DELETE carries no body, so the vault ID reaches the server only through the VaultID
            // header.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }
        }//END OF METHOD





    }
}

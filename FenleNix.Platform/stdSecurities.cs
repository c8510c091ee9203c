using FenleNix.Platform.Models;
using FenleNix.Platform.Models.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    /// <summary>
    /// Each call clears and re-fills the headers of stdReusable.standardHC, the calling thread's
    /// client.
    /// </summary>
    public class stdSecurities : stdTempleClass
    {
        /// <summary>
        /// Description: Gets all securities
        /// </summary>
        /// <param name="SrvInfo">Server Info</param>    
        /// <returns>list of securities</returns>        
        /// <exception cref="Exception"></exception>
        public async Task<List<SecurityModel>> GetSecurities(FXServerConnMdl SrvInfo)
        {
            // Clearing drops headers left by an earlier call on the shared client, such as the
            // date range headers the audit search adds.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // The token from SrvInfo goes into the Authorization header under the custom scheme in
            // stdReusable.AuthScheme.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);
            var FXServerURL = new Uri(string.Format("{0}/api/Security", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                // Runs before the body is read, so a 400 or 500 surfaces as an Exception carrying
                // the server's text and not as a failed parse of an error body.
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                // Returns default (null) when the stream cannot be read, so callers must handle a
                // null list as well as an empty one.
                return stdReusable.DeserializeJsonFromStream<List<SecurityModel>>(stream);
            }
        }//end method

        /// <summary>
        /// Description: Gets the securities the user has create rights for in the locker
        /// </summary>
        /// <param name="SrvInfo">Server Info</param>    
        /// <param name="LockerID">Locker to check</param>
        /// <returns>list of securities</returns>        
        /// <exception cref="Exception"></exception>
        public async Task<List<SecurityModel>> GetSecuritiesWithRightsUserCanCreate(FXServerConnMdl SrvInfo, int LockerID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);
            // LockerID is put into the query string as is; no check is made that it is positive.
            var FXServerURL = new Uri(string.Format("{0}/api/Security/GetSecuritiesWithCreateRights?LockerID={1}", SrvInfo.ServerURLLocation, LockerID));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<SecurityModel>>(stream);
            }
        }//end method

        /// <summary>
        /// Description: Gets the securities the user has edit rights for in the locker
        /// </summary>
        /// <param name="SrvInfo">Server Info</param>    
        /// <param name="LockerID">Locker to check</param>
        /// <returns>list of securities</returns>        
        /// <exception cref="Exception"></exception>
        public async Task<List<SecurityModel>> GetSecuritiesWithRightsUserCanEdit(FXServerConnMdl SrvInfo, int LockerID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);
            // Same shape as the create rights call, only the route differs.
            var FXServerURL = new Uri(string.Format("{0}/api/Security/GetSecuritiesWithEditRights?LockerID={1}", SrvInfo.ServerURLLocation, LockerID));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<SecurityModel>>(stream);
            }
        }//end method

        /// <summary>
        /// Description: Add a security to the FX Server 
        /// </summary>
        /// <param name="SrvInfo"></param>    
        /// <param name="SecurityName"></param>
        /// <returns>true if save is completed</returns>        
        /// <exception cref="Exception"></exception>
        public async Task<bool> AddSecurity(FXServerConnMdl SrvInfo, string SecurityName)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);
            var FXServerURL = new Uri(string.Format("{0}/api/Security", SrvInfo.ServerURLLocation));
            // Only Name is set on the new model; every other SecurityModel field goes out with its
            // default value.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(new SecurityModel() { Name = SecurityName }));
            content.Headers.ContentType = new MediaTypeHeaderValue(stdReusable.MediaType);
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                // Returns true only when no exception is thrown; status codes the override does
                // not check, such as 403 or 404, also end here and return true.
                response.EnsureSuccessStatusCodeOverride();
                return true;
            }
        }//end method

        /// <summary>
        /// Description: Edits an existing security 
        /// </summary>
        /// <param name="SrvInfo"></param>    
        /// <param name="SecurityMdl"></param>
        /// <returns>true if save is completed</returns>
        /// <exception cref="Exception"></exception>
        public async Task<bool> EditSecurity(FXServerConnMdl SrvInfo, SecurityModel SecurityMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);
            var FXServerURL = new Uri(string.Format("{0}/api/Security", SrvInfo.ServerURLLocation));
            // The whole model is sent as the PUT body, so the server picks the security to change
            // from the model's own fields.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(SecurityMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue(stdReusable.MediaType);
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                return true;
            }
        }//end method

        /// <summary>
        /// Description: Delete an existing security 
        /// </summary>
        /// <param name="SrvInfo"></param>   
        /// <param name="SecurityMdl"></param>
        /// <returns>true if successful</returns>
        /// <exception cref="Exception"></exception>
        public async Task<bool> DeleteSecurity(FXServerConnMdl SrvInfo, SecurityModel SecurityMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);
            // The security is picked by SecurityNumber in the query string.
            var FXServerURL = new Uri(string.Format("{0}/api/Security?SecurityNumber={1}", SrvInfo.ServerURLLocation, SecurityMdl.SecurityNumber));
            // This content is built but never given to the DELETE request, so only the query
            // string reaches the server.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(SecurityMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue(stdReusable.MediaType);
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                return true;
            }
        }//end method
        

    }//end class
}

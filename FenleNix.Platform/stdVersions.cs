/*
 * Lists and deletes versions of a document, and reads or sets a global versioning flag on the
 * server. The methods share the request pattern of the other service classes on
 * stdReusable.standardHC. They pass identifiers and the flag as default headers, which the Clear
 * at the start of the next call removes. Two routes are built with nameof, so renaming those
 * methods changes the URLs they call; the global versioning routes are fixed strings that differ
 * from the method names.
 */
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models;
using System.Collections.Generic;
using FenleNix.Platform.Models.Reports;
using System;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;

namespace FenleNix.Platform
{
    public class stdVersions : stdTempleClass {
        
        #region "Actions"

            /// <summary>
            /// GETs the version list for one document; DocumentID is sent in a header as its
            /// decimal text, so 42 is sent as "42".
            /// </summary>
            public async Task<List<DocumentVersionModel>> GetDocumentVersions(FXServerConnMdl SrvInfo, int DocumentID)
            {
                //setup the request headers
                    stdReusable.standardHC.DefaultRequestHeaders.Clear();
                    stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
                    // headers specific to this method
                    stdReusable.standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

                //setup the web location
                    Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/Version/{nameof(GetDocumentVersions)}");

                //setup the request
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

                using (var response = await stdReusable.standardHC.SendAsync(request))
                {
                    FXContent.EnsureSuccessStatusCodeOverride(response); 

                    var stream = await response.Content.ReadAsStreamAsync();
                    return stdReusable.DeserializeJsonFromStream<List<DocumentVersionModel>>(stream);
                }
            }

            /// <summary>
            /// Uses HTTP DELETE with the id in a VersionID header and no body, and returns the
            /// server's boolean reply.
            /// </summary>
            public async Task<bool> DeleteDocumentVersion(FXServerConnMdl SrvInfo, int VersionID)
            {
                //setup the request headers
                    stdReusable.standardHC.DefaultRequestHeaders.Clear();
                    stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
                    // headers specific to this method
                    stdReusable.standardHC.DefaultRequestHeaders.Add("VersionID", VersionID.ToString());

                //setup the web location
                    Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/Version/{nameof(DeleteDocumentVersion)}");

                //setup the request
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

                using (var response = await stdReusable.standardHC.SendAsync(request))
                {
                    FXContent.EnsureSuccessStatusCodeOverride(response); 

                    var stream = await response.Content.ReadAsStreamAsync();
                    return stdReusable.DeserializeJsonFromStream<bool>(stream);
                }
            }

            /// <summary>
            /// The route reads GetGlobalVersioning, not the method name, so a change to either one
            /// has to be matched by hand.
            /// </summary>
            public async Task<bool> GetIsGlobalVersioningEnabled(FXServerConnMdl SrvInfo)
            {
                //setup the request headers
                    stdReusable.standardHC.DefaultRequestHeaders.Clear();
                    stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

                //setup the web location
                    Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/Version/GetGlobalVersioning");

                //setup the request
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

                using (var response = await stdReusable.standardHC.SendAsync(request))
                {
                    FXContent.EnsureSuccessStatusCodeOverride(response); 

                    var stream = await response.Content.ReadAsStreamAsync();
                    return stdReusable.DeserializeJsonFromStream<bool>(stream);
                }
            }

            /// <summary>
            /// The flag travels in the header as "1" or "0"; the JSON body sent with the PUT
            /// carries no part of it.
            /// </summary>
            public async Task SetIsGlobalVersioningEnabled(FXServerConnMdl SrvInfo, bool IsEnabled)
            {
                //setup the request headers
                    stdReusable.standardHC.DefaultRequestHeaders.Clear();
                    stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
                    // headers specific to this method
                    if (IsEnabled)
                    {
                        stdReusable.standardHC.DefaultRequestHeaders.Add("IsGlobalVersioningEnabled", "1");
                    }
                    else
                    {
                        stdReusable.standardHC.DefaultRequestHeaders.Add("IsGlobalVersioningEnabled", "0");
                    }

                //setup the web location
                    Uri FXServerURL = new System.Uri($"{SrvInfo.ServerURLLocation}/api/Version/SetGlobalVersioning");

                //setup the input
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(""));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                //setup the request
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
                    request.Content = content;

                // The reply body is never read; the method completes once the status check returns
                // and the response is disposed.
                using (var response = await stdReusable.standardHC.SendAsync(request))
                {
                    FXContent.EnsureSuccessStatusCodeOverride(response); 
                }
            }
        #endregion
    }
}

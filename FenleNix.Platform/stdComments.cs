/*
 * Client calls for comments and for the global comment options, all against Comment endpoints
 * under SrvInfo.ServerURLLocation. Every method follows the same order: clear the shared client's
 * default headers, then add the authorization value and any scalar arguments. It then builds the
 * URL, sends one request and hands the response to FXContent.EnsureSuccessStatusCodeOverride.
 * Finally it either passes the body to stdReusable.DeserializeJsonFromStream or returns a fixed
 * true. Whole models (CommentGlobalOptions, ItemCommentModel) go out as Newtonsoft JSON bodies,
 * identifiers and flags as headers, and the restore and recycle calls send a JSON empty string as
 * a placeholder body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenleNix.Platform.Models;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace FenleNix.Platform
{
    /// <summary>
    /// Each method resets the shared client's default headers before it sends.
    /// </summary>
    public class stdComments : stdTempleClass
    {
        public async Task<CommentGlobalOptions> GetCommentGlobalOptions(Models.Common.FXServerConnMdl SrvInfo)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // Clear also removed Authorization, so it has to be set again on every call; the
            // scheme name is passed exactly as it stands.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/GetCommentGlobalOptions", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                // Read into the same CommentGlobalOptions type that SetCommentGlobalOptions
                // serializes, so a read-edit-write cycle needs no conversion.
                return stdReusable.DeserializeJsonFromStream<CommentGlobalOptions>(stream);
            }
        }

        public async Task<bool> SetCommentGlobalOptions(Models.Common.FXServerConnMdl SrvInfo, CommentGlobalOptions CGO)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // JsonConvert.SerializeObject is called with no settings, so only Newtonsoft defaults
            // and any attributes on CommentGlobalOptions shape the JSON.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(CGO))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/SetCommentGlobalOptions", SrvInfo.ServerURLLocation));

            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL)
            {
                Content = content
            };
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // The body of the reply is ignored; whether the save went through is conveyed only
                // by the status check above.
                return true;
            }
        }

        public async Task<ItemCommentModel> GetComment(Models.Common.FXServerConnMdl SrvInfo, int CommentID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The identifier travels as header text, so CommentID 42 is sent as "42".
            stdReusable.standardHC.DefaultRequestHeaders.Add("CommentID", CommentID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/GetComment", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<ItemCommentModel>(stream);
            }
        }

        public async Task<List<ItemCommentModel>> GetComments(Models.Common.FXServerConnMdl SrvInfo, int FolderID, int DocumentID, bool GetEntireComment = true)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // Both identifiers are added on every call; no branch leaves either one out.
            stdReusable.standardHC.DefaultRequestHeaders.Add("FolderID", FolderID.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());
            // The flag is sent as "1" or "0" rather than true or false. Because the parameter
            // defaults to true, callers that omit it send "1".
            if(GetEntireComment)
            {
                stdReusable.standardHC.DefaultRequestHeaders.Add("GetEntireComment", "1");
            }
            else
            {
                stdReusable.standardHC.DefaultRequestHeaders.Add("GetEntireComment", "0");
            }
            

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/GetComments", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                // The body is handed to DeserializeJsonFromStream as a list of ItemCommentModel.
                return stdReusable.DeserializeJsonFromStream<List<ItemCommentModel>>(stream);
            }
        }

        public async Task<int> AddComment(Models.Common.FXServerConnMdl SrvInfo, ItemCommentModel CommentMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/AddComment", SrvInfo.ServerURLLocation));

            // The whole model travels as the JSON body, which is why no comment-specific headers
            // are added above.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(CommentMdl))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL)
            {
                Content = content
            };
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                // The reply is handed to DeserializeJsonFromStream as a bare integer, not a model.
                return stdReusable.DeserializeJsonFromStream<int>(stream);
            }
        }

        public async Task<bool> EditComment(Models.Common.FXServerConnMdl SrvInfo, ItemCommentModel CommentMdl)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/EditComment", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(CommentMdl))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            // Sends the same serialized model AddComment posts; only the verb (PUT), the path and
            // the fixed true result differ.
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL)
            {
                Content = content
            };
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }
        }

        public async Task<bool> RestoreComment(Models.Common.FXServerConnMdl SrvInfo, int CommentID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("CommentID", CommentID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/RestoreComment", SrvInfo.ServerURLLocation));

            // JsonConvert.SerializeObject("") yields the two-character text "", a valid JSON empty
            // string. This differs from the zero-length body AddCategory in stdCategories sends.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(""))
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

                return true;
            }
        }

        public async Task<bool> RestoreComments(Models.Common.FXServerConnMdl SrvInfo, int FolderID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // Restoring is keyed by folder here rather than by comment, so only FolderID is added;
            // otherwise the request matches RestoreComment.
            stdReusable.standardHC.DefaultRequestHeaders.Add("FolderID", FolderID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/RestoreComments", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(""))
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

                return true;
            }
        }

        public async Task<bool> RecycleComment(Models.Common.FXServerConnMdl SrvInfo, int CommentID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("CommentID", CommentID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/RecycleComment", SrvInfo.ServerURLLocation));

            HttpContent content = new StringContent(JsonConvert.SerializeObject(""))
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
            };

            // Same placeholder body and CommentID header as RestoreComment, but sent with POST
            // instead of PUT.
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL)
            {
                Content = content
            };
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }
        }

        public async Task<bool> DeleteComment(Models.Common.FXServerConnMdl SrvInfo, int CommentID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            stdReusable.standardHC.DefaultRequestHeaders.Add("CommentID", CommentID.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/Comment/DeleteComment", SrvInfo.ServerURLLocation));

            // DELETE carries no content; CommentID is sent only as a header.
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // true is returned once the status check returns, without reading the reply body.
                return true;
            }
        }
    }
}

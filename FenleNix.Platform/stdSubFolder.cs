/*
 * Calls a server's sub-folder API to create a sub-folder and to list the sub-folders of a folder.
 * Both methods take the same path: reset the shared client's default headers, set the
 * Authorization header from SrvInfo under a custom scheme, and build the URL from
 * SrvInfo.ServerURLLocation. They then send, check the status with
 * FXContent.EnsureSuccessStatusCodeOverride, and deserialize JSON from the response stream with
 * stdReusable.DeserializeJsonFromStream.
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
    /// <summary>
    /// Each call resets and rewrites the default headers of stdReusable.standardHC, the calling
    /// thread's client.
    /// </summary>
    public class stdSubFolder : stdTempleClass
    {

        //Add Sub Folder
        public async Task<SubFolderModel> AddSubFolder(FXServerConnMdl SrvInfo, int LockerID, int folderID, int parentSubFolderID, string subFolderName)
        {

            // Clearing first drops headers that earlier calls left on the shared client, such as
            // the VaultID and VaultName headers that stdVaults adds, so they are not sent with
            // this request.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/subfolder/AddSubFolder",
                                                            SrvInfo.ServerURLLocation));

            // Only these four fields are set, so any other SubFolderModel properties go out at
            // their defaults.
            SubFolderModel subFolderForPayload = new SubFolderModel();
            subFolderForPayload.LockerID = LockerID;
            subFolderForPayload.FolderID = folderID;
            subFolderForPayload.ParentSubFolderID = parentSubFolderID;
            subFolderForPayload.SubFolderName = subFolderName;


            HttpContent content = new StringContent(JsonConvert.SerializeObject(subFolderForPayload));
            // StringContent starts as text/plain, so the type is replaced with application/json so
            // that the server reads the body as JSON.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;
            // The using block disposes the response only after the stream has been deserialized
            // into the returned model.
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<SubFolderModel>(stream);
            }
        }//END OF METHOD


        //Get SubFolders
        public async Task<List<SubFolderModel>> GetSubFolders(FXServerConnMdl SrvInfo, int LockerID, int FolderID)
        {

            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // The IDs travel in the query string; for LockerID 3 and FolderID 7 the path ends
            // GetSubFolders?LockerID=3&FolderID=7.
            Uri FXServerURL = new Uri(string.Format("{0}/api/subfolder/GetSubFolders?LockerID={1}&FolderID={2}",
                                                            SrvInfo.ServerURLLocation, LockerID.ToString(),FolderID.ToString()));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();

                return stdReusable.DeserializeJsonFromStream<List<SubFolderModel>>(stream);
            }
        }//END OF METHOD


    }
}

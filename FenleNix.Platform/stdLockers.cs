/*
 * Wraps the server's locker endpoints as async calls. Each method resets the authorization header
 * (and any ID header) on a client held by stdReusable, builds a URL under "/api/locker" from
 * SrvInfo.ServerURLLocation, sends the request and passes the response to
 * FXContent.EnsureSuccessStatusCodeOverride. It then either deserializes the JSON body or returns
 * true. The headers live on the client's DefaultRequestHeaders rather than on the
 * HttpRequestMessage, so every call must clear and refill them before SendAsync. Lookups use GET,
 * edits and the bulk metadata query use PUT with a JSON body, creation uses POST and removal uses
 * DELETE.
 */
namespace FenleNix.Platform {
    using FenleNix.Platform.Models;
    using FenleNix.Platform.Models.Common;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public class stdLockers : stdTempleClass {

        public async Task<LockerModel> GetLocker(FXServerConnMdl SrvInfo, Int32 LockerID) {
            // Clearing first drops headers left on this client by earlier calls, such as ID
            // headers other methods add, so only this call's authorization goes out.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // Here the ID goes in the query string, not a header; with LockerID 7 the path ends in
            // "/api/locker/GetLocker?LockerID=7".
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker/GetLocker?LockerID={1}", SrvInfo.ServerURLLocation, LockerID));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                // The status check runs before the body is read, so deserialization only happens
                // after the response has gone through it.
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                // The stream is read and deserialized inside the using block, because disposing
                // the response also disposes its content.
                return stdReusable.DeserializeJsonFromStream<LockerModel>(stream);
            }
        }

        public async Task<List<LockerModel>> GetLockers(FXServerConnMdl SrvInfo) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // A GET on the bare "/api/locker" route returns a list. AddLocker POSTs and
            // DeleteLocker DELETEs on the same route, so only the HTTP method tells these calls
            // apart.
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return Platform.stdReusable.DeserializeJsonFromStream<List<LockerModel>>(stream);
            }
        }


        public async Task<List<LockerModel>> GetAllLockers(FXServerConnMdl SrvInfo) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // This is a separate route from the one GetLockers uses. Which lockers each returns is
            // decided by the server, not here.
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker/GetAllLockers", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<LockerModel>>(stream);
            }
        }


        public async Task<List<FolderLabelModel>> GetDefaultLockerMetaData(FXServerConnMdl SrvInfo, Int32 LockerID) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // As in GetLocker, the single ID is passed in the query string; the result is a list
            // of FolderLabelModel for that locker.
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker/GetDefaultLockerMetaData?LockerID={1}", SrvInfo.ServerURLLocation, LockerID));
            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FolderLabelModel>>(stream);
            }
        }


        public async Task<List<FolderLabelModel>> GetDefaultLockerMetaDataMany(FXServerConnMdl SrvInfo, List<Int32> LockerIDs) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker/GetDefaultLockerMetaDataMany", SrvInfo.ServerURLLocation));
            // This is the batch form of GetDefaultLockerMetaData. The IDs travel as a JSON array
            // in the PUT body, so the list [3, 5] is sent as "[3,5]" and an empty list as "[]".
            // The labels come back as one flat list.
            var content = new StringContent(JsonConvert.SerializeObject(LockerIDs));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<FolderLabelModel>>(stream);
            }
        }


        public async Task<Int32> AddLocker(FXServerConnMdl SrvInfo, CreateOrEditLockerModel CreateLockerMdl) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker", SrvInfo.ServerURLLocation));
            // The whole model is serialized as the POST body. AddLocker and EditLocker both take
            // CreateOrEditLockerModel and differ only in route and method.
            var content = new StringContent(JsonConvert.SerializeObject(CreateLockerMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL) { Content = content };
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                // Returns the Int32 the server writes in the response body.
                return stdReusable.DeserializeJsonFromStream<Int32>(stream);
            }
        }

        public async Task<Boolean> EditLocker(FXServerConnMdl SrvInfo, CreateOrEditLockerModel EditLockerMdl) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker/EditLocker", SrvInfo.ServerURLLocation));
            var content = new StringContent(JsonConvert.SerializeObject(EditLockerMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // PUT to the EditLocker route with the edited model as JSON.
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL) { Content = content }; // client != standardGatewayClient !!!
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                // The response body is never read. True is returned once the status check has been
                // passed, so the result carries no data from the server.
                return true;
            }
        }


        public async Task<Boolean> DeleteLocker(FXServerConnMdl SrvInfo, Int32 LockerID) {
            // This uses stdReusable.HCWith1DayTimeout instead of standardHC, so it is that
            // client's headers that are cleared and set here.
            stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Clear();
            stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            // The locker ID goes in a "LockerID" header because the DELETE request itself has no
            // body or query string.
            stdReusable.HCWith1DayTimeout.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            Uri FXServerURL = new Uri(String.Format("{0}/api/locker", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (var response = await stdReusable.HCWith1DayTimeout.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                // As in EditLocker, true only reflects that the status check was passed.
                return true;
            }
        }
    }
}

namespace FenleNix.Platform {
    using FenleNix.Platform.Models;
    using FenleNix.Platform.Models.Common;
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    /// <summary>
    /// Signs a user in and out; the same pattern as stdLockers.
    /// </summary>
    public class stdUsers : stdTempleClass {

        /// <summary>
        /// The account, user name, password and device ID travel joined by FXLoginSplit in the
        /// Authorization header. The reply's Signature is the session's token.
        /// </summary>
        public async Task<AuthorizationModel> AuthenticateUser(string ServerURLLocation, string UserName, string Password, string AccountID, string DeviceID) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            string LoginParts = String.Join(FXServerConnMdl.FXLoginSplit, AccountID, UserName, Password, DeviceID);
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", LoginParts);
            Uri FXServerURL = new Uri(String.Format("{0}/api/user/AuthenticateUser", ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<AuthorizationModel>(stream);
            }
        }

        /// <summary>
        /// Ends the session on the server, then the local one.
        /// </summary>
        public async Task Logout(FXServerConnMdl SrvInfo) {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
            Uri FXServerURL = new Uri(String.Format("{0}/api/user/Logout", SrvInfo.ServerURLLocation));
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request)) {
                FXContent.EnsureSuccessStatusCodeOverride(response);
            }
            UserSessionTermination();
        }

        /// <summary>
        /// Ends the local session: the token is taken off both of this thread's clients.
        /// </summary>
        public static void UserSessionTermination() {
            stdReusable.standardHC?.DefaultRequestHeaders.Clear();
            stdReusable.HCWith1DayTimeout?.DefaultRequestHeaders.Clear();
        }
    }
}

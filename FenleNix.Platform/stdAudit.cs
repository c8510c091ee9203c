using FenleNix.Platform.Models;
using FenleNix.Platform.Models.ActionAnalysis;
using FenleNix.Platform.Models.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    /// <summary>
    /// Audit calls use the same shared client and header reset as stdSecurities.
    /// </summary>
    public class stdAudit : stdTempleClass
    {
        /// <summary>
        /// Description: Get all audits that the user logged in
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="DaysBack">total days to include in the search ( from today backwards )</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<List<ActionAnalysisModel>> GetAuditLoginsAnyUserForSuperUsrSearch(FXServerConnMdl SrvInfo, int DaysBack)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);

            // DaysBack counts back from today on the server; no range check is made here.
            var FXServerURL = new Uri(string.Format("{0}/api/audit/GetAuditLoginsAnyUserForSuperUsrSearch?DaysBack={1}", SrvInfo.ServerURLLocation, DaysBack));

            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<ActionAnalysisModel>>(stream);
            }
        }//end method

        /// <summary>
        /// Description: Get all audits for the user entered
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="userID">find audits based on the user logged</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<List<ActionAnalysisModel>> GetAuditForUser(FXServerConnMdl SrvInfo, int userID)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);

            var FXServerURL = new Uri(string.Format("{0}/api/audit/GetAuditForUser?UserID={1}", SrvInfo.ServerURLLocation, userID));

            var request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);
            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<ActionAnalysisModel>>(stream);
            }
        }//end method

        /// <summary>
        /// Description: Search audits based on criteria provided in the auditSearchModel model 
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="auditSearchModel">Search params</param>
        /// <param name="PageNumber">Use to map search results to page results (ie, start at page 100 with 10 records per page)</param>
        /// <param name="PageSize">Total records per page</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<List<ActionAnalysisModel>> SearchAduit(FXServerConnMdl SrvInfo, ActionAnalysisSearchModel auditSearchModel, int PageNumber, int PageSize)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);

            // PageNumber and PageSize go in the query string, and the criteria go in the POST
            // body.
            var FXServerURL = new Uri(string.Format("{0}/api/audit/SearchAudit?PageNumber={1}&PageSize={2}", SrvInfo.ServerURLLocation, PageNumber, PageSize));
            HttpContent content = new StringContent(JsonConvert.SerializeObject(auditSearchModel));
            content.Headers.ContentType = new MediaTypeHeaderValue(stdReusable.MediaType);
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<ActionAnalysisModel>>(stream);
            }
        }//end method

        /// <summary>
        /// Description: Search audits based on the search items provided, within a date range 
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="ListSearchAuditItemModel">Search items</param>
        /// <param name="DateRangeBegin">Start of the date range</param>
        /// <param name="DateRangeEnd">End of the date range</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<List<ActionAnalysisModel>> SuperUserSearchAduit(
            FXServerConnMdl SrvInfo, 
            List<SearchActionAnalysisItemModel> ListSearchAuditItemModel,
            DateTime DateRangeBegin, DateTime DateRangeEnd
            )
        {
            // The Clear here drops any date headers left from an earlier call before new ones are
            // added.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(stdReusable.AuthScheme, SrvInfo.AuthorizationItm);

            // The dates are sent as headers, formatted with DateTime.ToString() in the current
            // culture, so the server must parse that same format; they stay on the shared client
            // until the next Clear.
            stdReusable.standardHC.DefaultRequestHeaders.Add("DateRangeBegin", DateRangeBegin.ToString());
            stdReusable.standardHC.DefaultRequestHeaders.Add("DateRangeEnd", DateRangeEnd.ToString());

            var FXServerURL = new Uri(string.Format("{0}/api/audit/SuperUserSearchAduit", SrvInfo.ServerURLLocation));
            // A null list is sent as the JSON literal null.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(ListSearchAuditItemModel));
            content.Headers.ContentType = new MediaTypeHeaderValue(stdReusable.MediaType);
            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;

            using (var response = await stdReusable.standardHC.SendAsync(request))
            {
                response.EnsureSuccessStatusCodeOverride();
                var stream = await response.Content.ReadAsStreamAsync();
                return stdReusable.DeserializeJsonFromStream<List<ActionAnalysisModel>>(stream);
            }
        }//end method

    }//end class
}

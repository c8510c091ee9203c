using FenleNix.Platform.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;

namespace FenleNix.Platform
{
    public static class FXContent
    {
        /// <summary>
        /// Description: Overrides the default 'ensure success report' from Microsoft.  This wrapper function should be called after each web call to the FX server
        /// </summary>
        /// <param name="response"></param>
        public static void EnsureSuccessStatusCodeOverride(this HttpResponseMessage response)
        {
            // A 401 ends the local session, then throws below like any other failed status.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                stdUsers.UserSessionTermination();
            }//end if

            if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                // Blocks on .Result inside an async caller, which can deadlock where a sync
                // context waits on it.
                string msg = response.Content.ReadAsStringAsync().Result;
                throw new Exception(msg);
            }//end if

            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                string msg = response.Content.ReadAsStringAsync().Result;
                // A 400 body that is not JSON is raised as it is.
                ErrorMsgFromFXSrv ErrorMsgObj = null;
                try { ErrorMsgObj = JsonConvert.DeserializeObject<ErrorMsgFromFXSrv>(msg); } catch (JsonException) { }
                
                if (ErrorMsgObj == null)
                {
                    throw new Exception(msg);
                }//end if

                // Whitespace-only messages fall through to the raw body.
                if(!string.IsNullOrWhiteSpace(ErrorMsgObj.Message))
                {                    
                    throw new Exception(ErrorMsgObj.Message.Trim());
                }

                throw new Exception(msg);
            }//end if

            response.EnsureSuccessStatusCode();
        }//end method
    }//end class
}

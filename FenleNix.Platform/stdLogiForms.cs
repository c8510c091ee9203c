/*
 * Fetches one form submission from the external forms service at LogiFormsApiURL. It authenticates
 * with HTTP Basic built from an API key instead of the platform's authorization scheme. The body
 * is returned as a string, or an empty string if any step throws.
 */
using FenleNix.Platform.Models;
using System;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace FenleNix.Platform
{
    public class stdLogiForms : stdTempleClass
    {
        /// <summary>
        /// Base address of the hosted forms service's API; a run or test may point it elsewhere.
        /// </summary>
        public static string LogiFormsApiURL = "https://forms.logiforms.com/api";

        public async Task<string> GetSubmissionRecord(int RecordID, int FormID, string LogiFormApiKey)
        {
            try
            {
                stdReusable.standardHC.DefaultRequestHeaders.Clear();
                // The credential is "apikey:" plus the key, UTF-8 encoded and then Base64 encoded;
                // a key of abc gives YXBpa2V5OmFiYw==.
                var authByteArray = Encoding.UTF8.GetBytes(string.Format("apikey:{0}", LogiFormApiKey));
                var authString = Convert.ToBase64String(authByteArray);
                stdReusable.standardHC.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", authString);
                // Accept is added after Clear so that only JSON is requested, with no value
                // carried over from an earlier call.
                stdReusable.standardHC.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                // FormID comes before RecordID in the path even though the parameters arrive in
                // the opposite order; form 12, record 345 gives
                // /1.0/form/12/data/345?includeBase64=true.
                var FXServerURL = new Uri(string.Format("{0}/1.0/form/{1}/data/{2}?includeBase64=true", LogiFormsApiURL, FormID, RecordID));
                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, FXServerURL);

                using (var response = await stdReusable.standardHC.SendAsync(request))
                {
                    FXContent.EnsureSuccessStatusCodeOverride(response);

                    var stream = await response.Content.ReadAsStreamAsync();

                    return stdReusable.DeserializeJsonFromStream<string>(stream);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                // Any exception from the URL, headers, send, status check or parse ends here with
                // only its message written, so an empty string is the caller's sole sign of
                // failure.
                return string.Empty;
            }
        }
    }
}

/*
 * Holds one contact of a user and sends it to the server's contact API to add, edit or delete it.
 * Each call clears the shared HttpClient's default headers, sets the Authorization header from
 * SrvInfo.AuthorizationItm, sends one request and passes the response to
 * FXContent.EnsureSuccessStatusCodeOverride before going on. Add and edit send this whole object
 * as JSON in the body, while delete sends only ContactID, as a request header. AddContact is the
 * only call that changes the object, copying back the ContactID the server returns.
 */
using FenleNix.Platform.Models.Common;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenleNix.Platform.Models.Contact
{
    /// <summary>
    /// This class is used for the Contacts feature.
    /// </summary>
    public class ContactModel
    {
        public int ContactID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool IsFlaggedDeleted { get; set; }


        /// <summary>
        /// This method adds a new contact on the server and keeps the ContactID the server returns.
        /// </summary>
        public async Task<bool> AddContact(FXServerConnMdl SrvInfo)
        {
            // The HttpClient is shared, so its default headers are wiped before each call;
            // otherwise a DistrictID or ContactID header from another call would leak in.
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            // The scheme name is a fixed string and its parameter is the caller's authorization
            // item; all three methods set it the same way right after the clear.
            stdReusable.standardHC.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(String.Format("{0}/api/contact/AddContact", SrvInfo.ServerURLLocation));
            // Newtonsoft writes every public property, so the body carries ContactID too; on a new
            // contact that is whatever the object holds, 0 by default.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(this));
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            var request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;

            // The response is disposed only after the block ends, by which time the body stream
            // has already been read into AddedContact.
            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                // What happens on a non-success status is decided by this helper; the lines below
                // run only if it returns.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                var stream = await response.Content.ReadAsStreamAsync();
                var AddedContact = stdReusable.DeserializeJsonFromStream<ContactModel>(stream);

                // Only the ID is taken from the reply and any other returned fields are dropped;
                // if deserialization yields null, this line throws NullReferenceException.
                ContactID = AddedContact.ContactID;

                // The result is true whenever the call completes; no path in this method returns
                // false.
                return true;
            }
        }

        /// <summary>
        /// Method updates contact information on the server.
        /// </summary>
        public async Task<bool> EditContact(FXServerConnMdl SrvInfo)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(String.Format("{0}/api/contact/EditContact", SrvInfo.ServerURLLocation));
            // Sends the full current state, including IsFlaggedDeleted, so every field must
            // already hold its intended value, not only the ones that changed.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(this));
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            // The body of the reply to this PUT is never read.
            var request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;

            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;
            }
        }

        /// <summary>
        /// Method deletes a user contact from the contact list on the server.
        /// </summary>
        public async Task<bool> DeleteContact(FXServerConnMdl SrvInfo)
        {
            stdReusable.standardHC.DefaultRequestHeaders.Clear();
            stdReusable.standardHC.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // The ID goes in a header named ContactID rather than in the URL or body; for example,
            // ContactID 42 is sent as the header value "42".
            stdReusable.standardHC.DefaultRequestHeaders.Add("ContactID", this.ContactID.ToString());

            Uri FXServerURL = new Uri(String.Format("{0}/api/contact", SrvInfo.ServerURLLocation));

            // No content is attached, since the ID already travels in the header added above.
            var request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

            using (HttpResponseMessage response = await stdReusable.standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                return true;

            }
        }
    }
}

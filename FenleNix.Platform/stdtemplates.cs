using FenleNix.Platform.Models;
using static FenleNix.Platform.stdReusable;
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.Templates;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    /// <summary>
    /// Wraps the template endpoints. Like the storage calls, each method clears and refills the
    /// shared client's default headers.
    /// </summary>
    public class stdTemplates : stdTempleClass
    {
        /// <summary>
        /// Gets all templates in the system
        /// </summary>
        /// <returns></returns>
        public async Task<List<RecordTemplateModel>> GetAllTemplates(FXServerConnMdl SrvInfo)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "Template/GetAllTemplates"));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    return DeserializeJsonFromStream<List<RecordTemplateModel>>(stream);
                }
            }
        }

        /// <summary>
        /// Gets all templates that the service account has access to. Pass lockerID to filter.
        /// </summary>
        /// <returns></returns>
        public async Task<List<RecordTemplateModel>> GetTemplates(FXServerConnMdl SrvInfo, int LockerID, int UserID, int IncludeTemplateID, string FileExtension)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // Filters for this call travel as request headers, not in the query string, so they
            // are added after the clear and before the send.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "Template/GetTemplates"));

            //Pass the filters as headers.
            standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
            // UserID is taken but never sent; only locker, included template and extension reach
            // the server.
            standardHC.DefaultRequestHeaders.Add("IncludeTemplateID", IncludeTemplateID.ToString());
            // The extension is sent without dots, so ".pdf" and "pdf" both go out as "pdf". A null
            // extension throws here before any request is made.
            standardHC.DefaultRequestHeaders.Add("FileExtension", FileExtension.Replace(".", "").Trim());

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    return DeserializeJsonFromStream<List<RecordTemplateModel>>(stream);
                }
            }
        }

        /// <summary>
        /// Deletes a template where it returns a bool.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="TemplateID"></param>
        /// <returns></returns>
        public async Task<bool> DeleteTemplate(FXServerConnMdl SrvInfo, int TemplateID)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // Delete, add and edit share this one path and differ only by method; the id for
            // delete travels as a header, not in the URL.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "Template"));

            //Pass the TemplateID
            standardHC.DefaultRequestHeaders.Add("TemplateID", TemplateID.ToString());

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    // The server's own true or false is returned, so a false here means the server
                    // refused without an error status.
                    return DeserializeJsonFromStream<bool>(stream);
                }
            }
        }

        /// <summary>
        /// Gets all templates that the service account has access to. Pass lockerID to filter.
        /// </summary>
        /// <returns></returns>
        public async Task<List<RecordTemplateModel>> GetTemplatesCreate(FXServerConnMdl SrvInfo, int LockerID, int UserID)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // Only LockerID goes out as a header; UserID is not sent.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "Template/GetTemplatesCreate"));

            //Pass the LockerID
            standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    return DeserializeJsonFromStream<List<RecordTemplateModel>>(stream);
                }
            }
        }

        /// <summary>
        /// Gets all the default doc index template info.
        /// </summary>
        /// <returns></returns>
        public async Task<List<RecordLabelModel>> GetDefaultDocIndexTemplates(FXServerConnMdl SrvInfo, int DocumentTemplateID)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // Here the template id travels in the query string, unlike the header-based calls in
            // this class.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}?DocumentTemplateID={2}", SrvInfo.ServerURLLocation, "Template/GetDefaultDocIndexTemplates", DocumentTemplateID));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    return DeserializeJsonFromStream<List<RecordLabelModel>>(stream);
                }
            }

        }

        /// <summary>
        /// Gets all the template information for create or edit a template.
        /// </summary>
        /// <returns></returns>        
        public async Task<CreateEditTemplateModel> GetCreateEditTemplateModel(FXServerConnMdl SrvInfo, int TemplateID)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            // A TemplateID is placed in the query string as given; the server decides what a value
            // such as zero means.
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}?TemplateID={2}", SrvInfo.ServerURLLocation, "Template/GetCreateEditTemplateModel", TemplateID));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    return DeserializeJsonFromStream<CreateEditTemplateModel>(stream);
                }
            }

        }

        /// <summary>
        /// Create a new record template.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="CreateTemplateMdl"></param>
        /// <returns></returns>
        public async Task<int> AddTemplate(FXServerConnMdl SrvInfo, CreateEditTemplateModel CreateTemplateMdl)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "Template"));

            //Setup our HttpContent
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(CreateTemplateMdl));
            // The JSON content type is needed for the server to bind the template model from the
            // body.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Setup our request type.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            request.Content = content;

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);
          
                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    // The body is read as a bare integer, taken to be the new template's id.
                    return DeserializeJsonFromStream<int>(stream);
                }
            }
        }

        /// <summary>
        /// Edit an existing record template.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="CreateTemplateMdl"></param>
        /// <returns></returns>
        public async Task<bool> EditTemplate(FXServerConnMdl SrvInfo, CreateEditTemplateModel CreateTemplateMdl)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "Template"));

            //Setup our HttpContent
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(CreateTemplateMdl));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Setup our request type.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
            request.Content = content;

            using (var response = await standardHC.SendAsync(request))
            {
                //Blow up if there is problems.
                FXContent.EnsureSuccessStatusCodeOverride(response);

                // Only the status check decides the result; the body is never read.
                return true;
            }

        }

        /// <summary>
        /// Gets a template file based on a template id
        /// </summary>
        /// <returns></returns>
        public async Task<MemoryStream> GetTemplateFile(FXServerConnMdl SrvInfo, int TemplateID, int FolderID)
        {
            //Clear default headers to prevent dups.
            standardHC.DefaultRequestHeaders.Clear();

            // No request message is built here; GetStreamAsync sends a GET with the default
            // headers, so the auth and ids must be set on the client first.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //Add headers back in.
            standardHC.DefaultRequestHeaders.Add("TemplateID", TemplateID.ToString());
            standardHC.DefaultRequestHeaders.Add("FolderID", FolderID.ToString());

            // The caller owns the returned stream and must dispose it.
            MemoryStream memStream = new MemoryStream();

            // ConfigureAwait(false) lets the copy resume off the caller's context. No status check
            // runs here apart from what GetStreamAsync itself does on a failed response.
            using (var file = await standardHC.GetStreamAsync(
                    new Uri(string.Format("{0}/api/template/GetTemplateFile", SrvInfo.ServerURLLocation))).ConfigureAwait(false))
            {
                //Lets copy over to local memory stream so that we can have access to all methods needed in streams.
                await file.CopyToAsync(memStream);
            }

            // The copy leaves the position at the end; rewinding lets the caller read from the
            // first byte.
            memStream.Position = 0;

            return memStream;
        }

        /// <summary>
        /// Saves a template file.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="FileAsStream"></param>
        /// <param name="FileExtension"></param>
        /// <param name="TemplateID"></param>
        /// <param name="TransferStatus"></param>
        /// <returns></returns>
        public async Task<bool> SetTemplateFile(FXServerConnMdl SrvInfo, Stream FileAsStream, string FileExtension, int TemplateID,
            Action<long, long> TransferStatus)
        {
            //Setup the header.
            MultipartFormDataContent content = new MultipartFormDataContent();
            // These ids go on the multipart content's headers, not the client's, so the later
            // clear of default headers does not remove them.
            content.Headers.Add("TemplateID", TemplateID.ToString());
            // The raw extension is sent here with any dot kept, while the file name below strips
            // dots, so ".docx" is sent as ".docx" in the header and the file is named "12.docx".
            content.Headers.Add("FileExtension", FileExtension);

            // The part is named "file" and its file name is built from the template id and the
            // extension. The caller's stream is read from its current position and is not rewound
            // here.
            content.Add(new StreamContent(FileAsStream), "file", string.Format("{0}.{1}", TemplateID, FileExtension.Replace(".", "")));

            // Create our progresscontent.
            var pContent = new stdReusable.ProgressableStreamContent(content, TransferStatus);

            //Clear our headers
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "template/SetTemplateFile"));

            //Setup our request type.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
            // The progress wrapper, not the raw multipart content, must be the request content, or
            // no progress is reported.
            request.Content = pContent;

            using (var response = await standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    // The server's bool is passed back as is; false means the server declined the
                    // file without an error status.
                    return DeserializeJsonFromStream<bool>(stream);
                }
            }
        }

        /// <summary>
        /// Gets a list of document indexes with picks from a specified label.
        /// </summary>
        /// <param name="SrvInfo"></param>
        /// <param name="TemplateID"></param>
        /// <param name="LabelName"></param>
        /// <returns></returns>
        public async Task<List<TemplatePickCollectionModel>> GetDocumentIndexPickList(FXServerConnMdl SrvInfo, int TemplateID, string LabelName)
        {
            //Clear our headers
            standardHC.DefaultRequestHeaders.Clear();

            //Setup our standard http client.
            standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

            //Add the headers.
            standardHC.DefaultRequestHeaders.Add("TemplateID", TemplateID.ToString());
            // The label is trimmed before sending, so leading or trailing spaces never reach the
            // server; a null label throws here.
            standardHC.DefaultRequestHeaders.Add("LabelName", LabelName.Trim());

            //Create the URL
            Uri FXServerURL = new Uri(string.Format("{0}/api/{1}", SrvInfo.ServerURLLocation, "template/GetDocumentIndexPickList"));

            //Setup our request type.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

            using (var response = await standardHC.SendAsync(request))
            {
                FXContent.EnsureSuccessStatusCodeOverride(response);

                //Return the results.
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    // The result is grouped pick lists for the named label, in the order the
                    // server returns them.
                    return DeserializeJsonFromStream<List<TemplatePickCollectionModel>>(stream);
                }
            }

        }
    }
}

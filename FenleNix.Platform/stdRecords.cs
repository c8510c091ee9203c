/*
 * Wraps the server's document API as async methods. They download files, versions and single pages
 * with progress, upload new or edited files as multipart forms, and read or change document
 * records, labels, status, parents and deletion state. Each method first clears the default
 * headers of one of two inherited HttpClient fields, then sets the Authorization header from
 * SrvInfo. It then places its parameters in headers, the query string or a body, sends the request
 * and turns the response into the return value. Because parameters sit on a shared client's
 * default headers, one call's clear-set-send sequence must finish before another call on the same
 * client starts, or one call's headers end up on the other's request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.IO;
using FenleNix.Platform.Models;
using static FenleNix.Platform.stdReusable;
using FenleNix.Platform.Models.Record;
using FenleNix.Platform.Models.FlowProc;
using FenleNix.Platform.Enums;
using FenleNix.Platform.Models.Common;

namespace FenleNix.Platform
{
	/// <summary>
	/// Uses two HttpClient fields inherited from stdTempleClass: HCWith1DayTimeout for whole-file
	/// downloads and uploads, and standardHC for the short JSON record calls. This class never
	/// creates or disposes either client.
	/// </summary>
	public class stdRecords : stdTempleClass
	{
		#region Documents
		public async Task<MemoryStream> GetDocumentFileWithProgress(FXServerConnMdl SrvInfo, int LockerID, int documentID, Action<long, long> progress, CancellationToken ct)
		{
			// Headers are set on the thread's client, not on the request, so they carry over between
			// calls. Clearing first stops the previous call's LockerID, DocumentID or other
			// headers from being sent again or added twice.
			HCWith1DayTimeout.DefaultRequestHeaders.Clear();

			string downloadFileUrl = string.Format("{0}/api/download", SrvInfo.ServerURLLocation);
			// The client field is passed by ref to the download wrapper, which then exposes a
			// client as _httpClient. The using block disposes the wrapper when the method leaves
			// it, after StartDownload has produced the stream.
			using (var client = new stdReusable.HttpClientDownloadWithProgress(ref HCWith1DayTimeout, downloadFileUrl, progress))
			{
				// The custom scheme fauthorzationschemex with SrvInfo.AuthorizationItm as its
				// parameter is the same pair every method in this class sends; the ids travel as
				// headers, not in the URL.
				client._httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
				client._httpClient.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
				client._httpClient.DefaultRequestHeaders.Add("DocumentID", documentID.ToString());

				// The wrapper reports (total size, bytes so far, percentage); the handler reorders
				// these into the (received, total) pair the caller's action takes and drops the
				// percentage. For example, 2,048,000 bytes of a 4,096,000-byte file is reported as
				// (2048000, 4096000). totalFileSize is nullable, and .Value needs it to hold a
				// size.
				client.ProgressChanged += (totalFileSize, totalBytesDownloaded, progressPercentage) =>
				{
					progress.Invoke(totalBytesDownloaded, totalFileSize.Value);
				};

				// If this await throws, the final report below is not made and the using block
				// still disposes the wrapper.
				var memstr = await client.StartDownload(ct);

				// A closing (100, 100) is reported, so a caller computing received / total sees
				// exactly 1.0 at the end whatever the last byte counts were.
				progress.Invoke(100, 100);

				// The caller owns the returned MemoryStream and is responsible for disposing it.
				return memstr;
			}
		}

		/// <summary>
		/// Same flow as GetDocumentFileWithProgress, but for one stored version: the endpoint is
		/// DownloadDocVersion and a VersionID header replaces LockerID.
		/// </summary>
		public async Task<MemoryStream> GetDocumentVersionFileWithProgress(FXServerConnMdl SrvInfo, int DocumentID, int VersionID, Action<long, long> progress, CancellationToken ct)
		{
			HCWith1DayTimeout.DefaultRequestHeaders.Clear();

			string downloadFileUrl = string.Format("{0}/api/download/DownloadDocVersion", SrvInfo.ServerURLLocation);
			using (var client = new stdReusable.HttpClientDownloadWithProgress(ref HCWith1DayTimeout, downloadFileUrl, progress))
			{
				client._httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
				client._httpClient.DefaultRequestHeaders.Add("VersionID", VersionID.ToString());
				client._httpClient.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

				client.ProgressChanged += (totalFileSize, totalBytesDownloaded, progressPercentage) =>
				{
					progress.Invoke(totalBytesDownloaded, totalFileSize.Value);
				};

				var memstr = await client.StartDownload(ct);

				progress.Invoke(100, 100);

				return memstr;
			}
		}

		/// <summary>
		/// Fetches the data for a single page. PageNumber is sent as a header alongside LockerID
		/// and DocumentID, and the rest matches the other progress downloads.
		/// </summary>
		public async Task<MemoryStream> GetDocumentPageWithProgress(FXServerConnMdl SrvInfo, int LockerID, int DocumentID, int PageNumber, Action<long, long> progress, CancellationToken ct)
		{
			HCWith1DayTimeout.DefaultRequestHeaders.Clear();

			string downloadFileUrl = string.Format("{0}/api/preview/GetPagePreview", SrvInfo.ServerURLLocation);
			using (var client = new stdReusable.HttpClientDownloadWithProgress(ref HCWith1DayTimeout, downloadFileUrl, progress))
			{
				client._httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
				client._httpClient.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
				client._httpClient.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());
				client._httpClient.DefaultRequestHeaders.Add("PageNumber", PageNumber.ToString());

				client.ProgressChanged += (sizeOfFileRequested, bytesRecievedThusFar, progressPercentage) =>
				{
					progress.Invoke(bytesRecievedThusFar, sizeOfFileRequested.Value);
				};

				var memstr = await client.StartDownload(ct);

				progress.Invoke(100, 100);

				return memstr;
			}
		}
		#endregion

		/// <summary>
		/// Downloads the whole document without progress or cancellation and buffers all of it in
		/// memory before returning, so memory use grows with the file size.
		/// </summary>
		public async Task<MemoryStream> GetDocumentMemStream(FXServerConnMdl SrvInfo, int LockerID, int DocumentID)
		{
			HCWith1DayTimeout.DefaultRequestHeaders.Clear();

			HCWith1DayTimeout.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			HCWith1DayTimeout.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
			HCWith1DayTimeout.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/download", SrvInfo.ServerURLLocation));

			// ConfigureAwait(false) lets the rest of the method continue on a thread-pool thread
			// instead of the caller's context; the later CopyToAsync await does not set it.
			using (Stream file = await HCWith1DayTimeout.GetStreamAsync(FXServerURL).ConfigureAwait(false))
			{
				// The network stream is disposed when the using block ends, so its bytes are
				// copied into a MemoryStream that the caller then owns.
				MemoryStream memoryStream = new MemoryStream();
				await file.CopyToAsync(memoryStream);
				// CopyToAsync leaves the position at the end. Rewinding to 0 lets the caller read
				// from the first byte; without it, the first read would return 0 bytes.
				memoryStream.Position = 0;

				return memoryStream;
			}
		}

		/// <summary>
		/// Copies or moves the listed records to the destination locker and folder through one
		/// endpoint. IsCut selects the behaviour and goes as a header, where bool.ToString gives
		/// "True" or "False".
		/// </summary>
		public async Task<bool> CopyOrCutDocuments(FXServerConnMdl SrvInfo, bool IsCut, int DestinationLockerID, int DestinationFolderID, List<RecordModel> DocsToCutOrCopy)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("IsCut", IsCut.ToString());
			standardHC.DefaultRequestHeaders.Add("DestinationLockerID", DestinationLockerID.ToString());
			standardHC.DefaultRequestHeaders.Add("DestinationFolderID", DestinationFolderID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/CopyDocuments", SrvInfo.ServerURLLocation));

			// The records travel as a JSON array in the body; an empty list is still sent, as [].
			HttpContent content = new StringContent(JsonConvert.SerializeObject(DocsToCutOrCopy));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				// The response is passed to FXContent.EnsureSuccessStatusCodeOverride before its
				// body is read as the bool result.
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Sends the given record model as a JSON body in a POST and deserializes the answer as a
		/// list of document ids.
		/// </summary>
		public async Task<List<int>> GetDocumentIDsByName(FXServerConnMdl SrvInfo, RecordModel DocumentMdl)
		{
			standardHC.DefaultRequestHeaders.Clear();
			
			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/GetDocumentIDsByName", SrvInfo.ServerURLLocation));

			HttpContent content = new StringContent(JsonConvert.SerializeObject(DocumentMdl));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<List<int>>(stream);
			}
		}

		/// <summary>
		/// Uploads a new document as a multipart form. Metadata goes in headers on the form
		/// content, the file and its labels go as form parts, and LockerID, FolderID and ParentID
		/// go in the query string. DocumentName and DocIndexes must not be null, because both are
		/// used before any check.
		/// </summary>
		public async Task<stdReusable.FileDesc> CreateNewDocument(FXServerConnMdl SrvInfo, Stream FileAsStream, string FileName, string DocumentName, List<RecordLabelModel> DocIndexes, Action<long, long> TransferStatus, int LockerID, int FolderID, int ParentID, 
			int SecurityNumber, int TemplateID, int CategoryID, string MD5ChecksumHash, ImpersonationModel ImpersMdl = null)
		{
			// DocumentName becomes a header value, and header values cannot carry raw line breaks.
			// Only Environment.NewLine is matched, so on Windows "A\r\nB" becomes "A B" but a lone
			// "\n" stays.
			DocumentName = DocumentName.Replace(Environment.NewLine, " ");

			// Label text values get the same line-break replacement before they are serialized.
			// Null, empty or whitespace values are skipped, so Replace is never called on null.
			foreach (var item in DocIndexes)
            {
				if (!string.IsNullOrWhiteSpace(item.TextValue))
                {
					item.TextValue = item.TextValue.Replace(Environment.NewLine, " ");
				}
            }

			using (var content = new MultipartFormDataContent())
            {
				// These headers belong to the multipart content, not to the client, so they travel
				// with this request only and need no clearing afterwards. NameOfFile keeps the
				// original file name, while the form part below gets a generated one.
				content.Headers.Add("NameOfFile", FileName);
				content.Headers.Add("DocumentName", DocumentName);
				content.Headers.Add("SecurityNumber", SecurityNumber.ToString());
				content.Headers.Add("TemplateID", TemplateID.ToString());
				content.Headers.Add("CategoryID", CategoryID.ToString());
				content.Headers.Add("MD5ChecksumHash", MD5ChecksumHash);

				// Impersonation headers are optional and added one by one: ids only when greater
				// than zero, dates only when not null. When ImpersMdl is null, none are sent.
				if (ImpersMdl != null)
                {
					if (ImpersMdl.ImpersonatedCreatedByID > 0)
						content.Headers.Add("ImpersonatedCreatedByID", ImpersMdl.ImpersonatedCreatedByID.ToString());
					if (ImpersMdl.ImpersonatedModifiedByID > 0)
						content.Headers.Add("ImpersonatedModifiedByID", ImpersMdl.ImpersonatedModifiedByID.ToString());
					if (ImpersMdl.ImpersonatedCreatedOn != null)
						content.Headers.Add("ImpersonatedCreatedOn", ImpersMdl.ImpersonatedCreatedOn.ToString());
					if (ImpersMdl.ImpersonatedModifiedOn != null)
						content.Headers.Add("ImpersonatedModifiedOn", ImpersMdl.ImpersonatedModifiedOn.ToString());
				}

				// StreamContent reads FileAsStream from its current position and disposes it when
				// FileSContent is disposed. The caller's stream is therefore closed when this
				// method returns and should be positioned at the start beforehand.
				using (var FileSContent = new StreamContent(FileAsStream))
                {
					// The part's file name is a fresh GUID plus the original extension without its
					// dot; for example, "report.pdf" becomes "<guid>.pdf".
					content.Add(FileSContent, "file", string.Format("{0}.{1}", Guid.NewGuid().ToString(), System.IO.Path.GetExtension(FileName).Replace(".", "")));

					using (HttpContent DocIndexesContent = new StringContent(JsonConvert.SerializeObject(DocIndexes)))
					{
						DocIndexesContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
						// The labels form a second part, named DocIndexes, serialized as a JSON
						// array.
						content.Add(DocIndexesContent, "DocIndexes");

						// The whole multipart body is wrapped together with TransferStatus, and
						// this wrapper, not the raw form, becomes the request content.
						using (var pContent = new stdReusable.ProgressableStreamContent(content, TransferStatus))
						{
							// The client's headers are cleared only after the form is built. They
							// then carry just the Authorization header, because this call's ids
							// live in the query string.
							HCWith1DayTimeout.DefaultRequestHeaders.Clear();

							HCWith1DayTimeout.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

							// For example, LockerID 3, FolderID 7 and ParentID 0 give
							// {server}/api/upload?LockerID=3&FolderID=7&ParentID=0.
							Uri FXServerURL = new Uri(String.Format("{0}/api/upload?LockerID={1}&FolderID={2}&ParentID={3}", SrvInfo.ServerURLLocation, LockerID, FolderID, ParentID));

							HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
							request.Content = pContent;

							using (HttpResponseMessage response = await HCWith1DayTimeout.SendAsync(request))
							{
								FXContent.EnsureSuccessStatusCodeOverride(response);
								Stream stream = await response.Content.ReadAsStreamAsync();
								return DeserializeJsonFromStream<stdReusable.FileDesc>(stream);
							}
						}
					}
                }
            }
		}

		/// <summary>
		/// Uploads a replacement file for an existing document. Unlike CreateNewDocument, LockerID
		/// and DocumentID go as client headers rather than in the query string, and only NameOfFile
		/// and MD5ChecksumHash travel on the form content.
		/// </summary>
		public async Task<bool> SaveRecordEdit(FXServerConnMdl SrvInfo, Stream FileAsStream, string FileName, Action<long, long> TransferStatus, int LockerID, int DocumentID, string MD5ChecksumHash)
		{
			using (var content = new MultipartFormDataContent())
			{
				// Disposing FileSContent also disposes FileAsStream, so the caller cannot reuse
				// its stream after this call.
				using (var FileSContent = new StreamContent(FileAsStream))
				{
					content.Headers.Add("NameOfFile", FileName);
					content.Headers.Add("MD5ChecksumHash", MD5ChecksumHash);

					// Uses the same GUID-based part name as CreateNewDocument, keeping only the
					// original extension.
					content.Add(FileSContent, "file", string.Format("{0}.{1}", Guid.NewGuid().ToString(), System.IO.Path.GetExtension(FileName).Replace(".", "")));

					using (var pContent = new stdReusable.ProgressableStreamContent(content, TransferStatus))
					{
						// Clearing happens right before this call's headers are set, so the only
						// headers present at send time are Authorization, LockerID and DocumentID.
						HCWith1DayTimeout.DefaultRequestHeaders.Clear();

						HCWith1DayTimeout.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
						HCWith1DayTimeout.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
						HCWith1DayTimeout.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

						Uri FXServerURL = new Uri(String.Format("{0}/api/upload/SaveRecordEdit", SrvInfo.ServerURLLocation));

						HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
						request.Content = pContent;

						using (HttpResponseMessage response = await HCWith1DayTimeout.SendAsync(request))
						{
							FXContent.EnsureSuccessStatusCodeOverride(response);
							Stream stream = await response.Content.ReadAsStreamAsync();
							return DeserializeJsonFromStream<bool>(stream);
						}
					}
				}
			}
		}
		#region Document Methods
		/// <summary>
		/// Sends a PUT with no body and the id in a header, then reads the server's bool answer.
		/// </summary>
		public async Task<bool> UndoRecordEdit(FXServerConnMdl SrvInfo, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();
			
			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/UndoRecordEdit", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Reads one document record with a GET whose only parameter, besides Authorization, is the
		/// DocumentID header.
		/// </summary>
		public async Task<RecordModel> GetDocRecord(FXServerConnMdl SrvInfo, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/GetDocument", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<RecordModel>(stream);
			}
		}

		/// <summary>
		/// Returns preview details for a document identified by its LockerID and DocumentID
		/// headers.
		/// </summary>
		public async Task<PreviewInfoModel> GetPreviewInformation(FXServerConnMdl SrvInfo, int LockerID, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/preview/GetPreviewInformation", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<PreviewInfoModel>(stream);
			}
		}
		#endregion

		/// <summary>
		/// Fetches the FlowProc tracking items of a document from the GetDocumentTraceItems
		/// endpoint, with the id sent as a header.
		/// </summary>
		public async Task<List<FlowProcTrackingItem>> GetDocumentTrackingItems(FXServerConnMdl SrvInfo, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/GetDocumentTraceItems", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<List<FlowProcTrackingItem>>(stream);
			}
		}

		/// <summary>
		/// Lists documents in a locker and folder. LockerID and FolderID go in the query string,
		/// while the filter, sort, deleted state, parent, category and limit go as headers.
		/// LimitDocsReturned is 1000 unless the caller passes another value.
		/// </summary>
		public async Task<List<RecordModel>> GetDocuments(FXServerConnMdl SrvInfo, int LockerID, int FolderID, string FilterText, SortRecordOn SortDocumentsOn, ShowDeletedDocuments showDeletedDocuments, int ParentID, int CategoryID, int LimitDocsReturned = 1000)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			
			// Enums are sent as their numbers through Convert.ToInt32; for example,
			// ShowDeletedDocuments.All is sent as "2".
			standardHC.DefaultRequestHeaders.Add("SortDocumentsOn", Convert.ToInt32(SortDocumentsOn).ToString());
			standardHC.DefaultRequestHeaders.Add("ShowDeletedDocuments", Convert.ToInt32(showDeletedDocuments).ToString());
			// FilterText is trimmed, so "  invoice " is sent as "invoice". It must not be null,
			// because Trim is called on it.
			standardHC.DefaultRequestHeaders.Add("FilterText", FilterText.Trim());			
			standardHC.DefaultRequestHeaders.Add("ParentID", ParentID.ToString());
			standardHC.DefaultRequestHeaders.Add("CategoryID", CategoryID.ToString());
			standardHC.DefaultRequestHeaders.Add("LimitDocsReturned", LimitDocsReturned.ToString());

			// The ids are formatted into the query; for example, LockerID 4 and FolderID 12 give
			// {server}/api/document?LockerID=4&FolderID=12.
			Uri FXServerURL = new Uri(String.Format("{0}/api/document?LockerID={1}&FolderID={2}", SrvInfo.ServerURLLocation, LockerID.ToString(), FolderID.ToString()));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();

				return DeserializeJsonFromStream<List<RecordModel>>(stream);
			}
		}

		/// <summary>
		/// 
		/// This method retrieves all documents checked out by this user across the entire Locker system.
		/// 
		/// </summary>
		public async Task<List<RecordModel>> GetCheckedOutDocuments(FXServerConnMdl SrvInfo)
		{
			// Authorization is the only header sent, so no user or locker id goes with this
			// request.
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/GetCheckedOutDocuments", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();

				return DeserializeJsonFromStream<List<RecordModel>>(stream);
			}
		}

		/// <summary>
		/// 	
		///	This method gets a count of all documents checked out by this user across the entire Locker system.
		/// 
		/// </summary>
		public async Task<int> GetCountOfCheckedOutDocuments(FXServerConnMdl SrvInfo)
		{
			// Follows the same request as GetCheckedOutDocuments, but the body is deserialized as
			// a single int rather than a list.
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/GetCountOfCheckedOutDocuments", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<int>(stream);
			}
		}

		public async Task<List<RecordLabelModel>> GetDocumentLabels(FXServerConnMdl SrvInfo, int LockerID, int FolderID, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			// All three ids go in the query string rather than headers, for example
			// ?LockerID=1&FolderID=2&DocumentID=3 after GetDocumentIndexData.
			Uri FXServerURL = new Uri(String.Format("{0}/api/document/GetDocumentIndexData?LockerID={1}&FolderID={2}&DocumentID={3}", SrvInfo.ServerURLLocation, LockerID.ToString(), FolderID.ToString(), DocumentID.ToString()));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<List<RecordLabelModel>>(stream);
			}
		}

		/// <summary>
		/// Posts one label model as JSON and returns the int the server answers with.
		/// </summary>
		public async Task<int> AddDocumentIndex(FXServerConnMdl SrvInfo, RecordLabelModel DocumentIdxMdl)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/document/AddDocumentIndex", SrvInfo.ServerURLLocation));

			HttpContent content = new StringContent(JsonConvert.SerializeObject(DocumentIdxMdl));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<int>(stream);
			}
		}

		/// <summary>
		/// Updates a document's name, category, security number and labels in one PUT: the scalar
		/// values go as headers and the labels as a JSON array body.
		/// </summary>
		public async Task<bool> SetDocumentInformation(FXServerConnMdl SrvInfo, int DocumentID, int SecurityNumber, int CategoryID, string DocumentName, List<RecordLabelModel> DocumentIdxMdlList)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());
			standardHC.DefaultRequestHeaders.Add("CategoryID", CategoryID.ToString());
			standardHC.DefaultRequestHeaders.Add("SecurityNumber", SecurityNumber.ToString());
			// The name is only trimmed here, with no line-break replacement. Callers must pass a
			// name without line breaks, because it is sent as a header value.
			standardHC.DefaultRequestHeaders.Add("DocumentName", DocumentName.Trim());

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/SetDocumentInformation", SrvInfo.ServerURLLocation));

			HttpContent content = new StringContent(JsonConvert.SerializeObject(DocumentIdxMdlList));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Stores the document's text as a plain-text body, with LockerID and DocumentID in the
		/// query string.
		/// </summary>
		public async Task<bool> SetDocumentFTS(FXServerConnMdl SrvInfo, int LockerID, int DocumentID, string DocumentText)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/SetDocumentFTS?LockerID={1}&DocumentID={2}", SrvInfo.ServerURLLocation, LockerID, DocumentID));

			// StringContent encodes the text as UTF-8. Setting the content type afterwards
			// replaces "text/plain; charset=utf-8" with plain "text/plain", which drops the
			// charset parameter while the bytes stay UTF-8.
			HttpContent content = new StringContent(DocumentText);
			content.Headers.ContentType = new MediaTypeHeaderValue("text/plain");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Sends the list of attribute models as one JSON array in a PUT, so several attribute
		/// changes go in a single request.
		/// </summary>
		public async Task<bool> SetDocumentAttributes(FXServerConnMdl SrvInfo, List<SetRecordAttributesModel> DocAttributes)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/SetDocumentAttributes", SrvInfo.ServerURLLocation));

			HttpContent content = new StringContent(JsonConvert.SerializeObject(DocAttributes));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		public async Task<bool> SetDocumentSubFolder(FXServerConnMdl SrvInfo, int DocumentID, int SubFolderID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			// The ids go in the query string. The body is the fixed text SubFolderID labelled as
			// JSON, so the PUT still carries content.
			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/SetDocumentSubFolder?DocumentID={1}&SubFolderID={2}", SrvInfo.ServerURLLocation, DocumentID, SubFolderID));

			HttpContent content = new StringContent("SubFolderID");
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		public async Task<bool> SetDocumentStatus(FXServerConnMdl SrvInfo, int DocumentID, DocumentStatusTypeEnum DocumentStatus, int UserID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			// The status enum is cast to its int value for the StatusID query parameter, alongside
			// DocumentID.
			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/SetDocumentStatus?DocumentID={1}&StatusID={2}", SrvInfo.ServerURLLocation, DocumentID, ((int)DocumentStatus)));

			// As in SetDocumentSubFolder, the body is a fixed literal and the values travel in the
			// query string.
			HttpContent content = new StringContent("SetDocumentStatus");
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Sends the ids as a JSON array such as [12,15] in a PUT; an empty list is still sent, as
		/// [].
		/// </summary>
		public async Task<bool> ClearDocumentParent(FXServerConnMdl SrvInfo, List<int> DocumentIDs)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/ClearDocumentParent", SrvInfo.ServerURLLocation));

			HttpContent content = new StringContent(JsonConvert.SerializeObject(DocumentIDs));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Sends SourceDocumentID and TargetDocumentID as headers in a PUT whose body is a fixed
		/// literal, then returns the server's bool answer.
		/// </summary>
		public async Task<bool> SetDocumentParent(FXServerConnMdl SrvInfo, int SourceDocumentID, int TargetDocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("SourceDocumentID", SourceDocumentID.ToString());
			standardHC.DefaultRequestHeaders.Add("TargetDocumentID", TargetDocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/SetDocumentParent", SrvInfo.ServerURLLocation));

			HttpContent content = new StringContent("SetDocumentParent");
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, FXServerURL);
			request.Content = content;

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				Stream stream = await response.Content.ReadAsStreamAsync();
				return DeserializeJsonFromStream<bool>(stream);
			}
		}

		/// <summary>
		/// Filter for GetDocuments, sent as its number in the ShowDeletedDocuments header. The
		/// values 0 to 2 are exactly what the server receives, so renumbering them changes the
		/// requests.
		/// </summary>
		public enum ShowDeletedDocuments
		{
			NotDeleted = 0,
			Deleted = 1,
			All = 2
		}

		/// <summary>
		/// Restore, recycle and delete share one shape: a DELETE with LockerID and DocumentID
		/// headers, no body, and a constant result.
		/// </summary>
		public async Task<bool> RestoreDocument(FXServerConnMdl SrvInfo, int LockerID, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/RestoreDocument", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				// The result does not come from the response. Whenever the status check returns,
				// true is returned and the body is never read.
				return true;
			}
		}

		/// <summary>
		/// Uses DELETE on the RecycleDocument endpoint, with the same headers and result as
		/// RestoreDocument.
		/// </summary>
		public async Task<bool> RecycleDocument(FXServerConnMdl SrvInfo, int LockerID, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/RecycleDocument", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				return true;
			}
		}

		/// <summary>
		/// Same request shape as RecycleDocument, but sent to the DeleteDocument endpoint.
		/// </summary>
		public async Task<bool> DeleteDocument(FXServerConnMdl SrvInfo, int LockerID, int DocumentID)
		{
			standardHC.DefaultRequestHeaders.Clear();

			standardHC.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("fauthorzationschemex", SrvInfo.AuthorizationItm);
			standardHC.DefaultRequestHeaders.Add("LockerID", LockerID.ToString());
			standardHC.DefaultRequestHeaders.Add("DocumentID", DocumentID.ToString());

			Uri FXServerURL = new Uri(String.Format("{0}/api/Document/DeleteDocument", SrvInfo.ServerURLLocation));

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, FXServerURL);

			using (HttpResponseMessage response = await standardHC.SendAsync(request))
			{
				FXContent.EnsureSuccessStatusCodeOverride(response);
				return true;
			}
		}

		/// <summary>
		/// Sort order for GetDocuments, sent as its number in the SortDocumentsOn header, so
		/// Name_Ascending goes as "0" and CreatedOn_Descending as "3".
		/// </summary>
		public enum SortRecordOn
		{
			Name_Ascending = 0,
			Name_Descending = 1,
			CratedOn_Ascending = 2,
			CreatedOn_Descending = 3
		}
	}
}

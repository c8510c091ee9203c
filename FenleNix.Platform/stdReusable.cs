using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace FenleNix.Platform
{
    /// <summary>
    /// Shared static state and helpers used by every std class; each thread gets its own pair of
    /// HttpClients, made by InitTheHC on first use.
    /// </summary>
    public class stdReusable
    {
        // A call sets its default headers and starts its send on one thread with no await between,
        // so a client per thread keeps calls on other threads from changing those headers.
        [ThreadStatic] private static HttpClient threadHC;
        [ThreadStatic] private static HttpClient threadHC1Day;

        public static ref HttpClient standardHC { get { InitTheHC(); return ref threadHC; } }
        public static ref HttpClient HCWith1DayTimeout { get { InitTheHC(); return ref threadHC1Day; } }
         
        /// <summary>
        /// Custom authorization scheme name sent with each request token.
        /// </summary>
        public const string AuthScheme = "fauthorzationschemex";
        

         
        /// <summary>
        /// Plain holder for one file's details; the constructor sets only name, path and size, and
        /// the IDs and extension stay 0 or null until set.
        /// </summary>
        public class FileDesc
        {
            public string Name { get; set; }
            public string Path { get; set; }
            public long Size { get; set; }
            public int LockerID { get; set; }
            public int FolderID { get; set; }
            public int DocumentID { get; set; }
            public int NewDocumentID { get; set; }
            public string Extension { get; set; }

            public FileDesc(string name, string path, long size)
            {
                Name = name;
                Path = path;
                Size = size;
            }
        }//end nested class


        public const string MediaType = "application/json";
        

        /// <summary>
        /// Downloads a whole response into memory and reports progress; Dispose does nothing and
        /// the HttpClient stays owned by the caller.
        /// </summary>
        public class HttpClientDownloadWithProgress : IDisposable
        {
            private readonly string _downloadUrl;

            public delegate void ProgressChangedHandler(
                long? totalFileSize, long totalBytesDownloaded, double? progressPercentage);

            public HttpClient _httpClient;

            private Action<long, long> _progress;

            public event ProgressChangedHandler ProgressChanged;

            /// <summary>
            /// Progress receives (bytes so far, total bytes) and is called only when the server
            /// sends a Content-Length.
            /// </summary>
            public HttpClientDownloadWithProgress(ref HttpClient httpClient, string downloadUrl, Action<long, long> progress)
            {
                _httpClient = httpClient;
                _downloadUrl = downloadUrl;
                _progress = progress;
            }

            public async Task<MemoryStream> StartDownload(CancellationToken ct)
            {
                // ResponseHeadersRead lets the body be read in chunks so progress can be reported
                // while it arrives.
                using (var response = await _httpClient.GetAsync(_downloadUrl, HttpCompletionOption.ResponseHeadersRead, ct))
                    return await DownloadFileFromHttpResponseMessage(response, ct);
            }

            private async Task<MemoryStream> DownloadFileFromHttpResponseMessage(HttpResponseMessage response, CancellationToken ct)
            {
                // Uses the framework check and not EnsureSuccessStatusCodeOverride, so error
                // bodies are not turned into the server's message here.
                response.EnsureSuccessStatusCode();

                var totalBytes = response.Content.Headers.ContentLength;

                using (var contentStream = await response.Content.ReadAsStreamAsync())
                    return await ProcessContentStream(totalBytes, contentStream, ct);
            }

            private async Task<MemoryStream> ProcessContentStream(long? totalDownloadSize, Stream contentStream, CancellationToken ct)
            {
                long totalBytesRead = 0;
                var buffer = new byte[8192];
                var isMoreToRead = true;
                
                    // The returned stream's position is at its end after the writes; a reader must
                    // seek to 0 first.
                    MemoryStream fileStream = new MemoryStream();
                    do
                    {
                        var bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length, ct);
                        // A zero-byte read marks the end; one last progress event is sent before
                        // the loop exits.
                        if (bytesRead == 0)
                        {
                            isMoreToRead = false;

                            TriggerProgressChanged(totalDownloadSize, totalBytesRead);
                            continue;
                        }

                        await fileStream.WriteAsync(buffer, 0, bytesRead);

                        totalBytesRead += bytesRead;

                        // Progress fires after every buffer read, about once per 8192 bytes.
                        TriggerProgressChanged(totalDownloadSize, totalBytesRead);
                    }
                    while (isMoreToRead);
                 return fileStream;
            }

            private void TriggerProgressChanged(long? totalDownloadSize, long totalBytesRead)
            {
                if (ProgressChanged == null && _progress == null)
                    return;

                double? progressPercentage = null;

                if (totalDownloadSize.HasValue)
                    _progress?.Invoke( totalBytesRead,  totalDownloadSize.Value );

                // progressPercentage is never computed and is always null.
                ProgressChanged?.Invoke(totalDownloadSize, totalBytesRead, progressPercentage);
            }
           
            public void Dispose()
            {
                
            }
        }
                 
        /// <summary>
        /// Wraps other content and reports (bytes sent, total) to the progress callback while the
        /// body is written out.
        /// </summary>
        public class ProgressableStreamContent : HttpContent
        {
            /// <summary>
            /// Any blocksize is probably OK because there are internal buffers as well.
            /// I recommend something at least 8K or 16K because these buffers are 8K
            /// until .NET 4, so at least that size will ensure that file data gets
            /// buffered efficiently.
            /// 
            /// After .NET 4, the buffer size was increased to 80K, and there is an additional
            /// MemoryStreamwrapper that will expand as needed, which can impose some overhead
            /// on buffer copying and so forth, but memory is cheap so I usually go for the
            /// larger buffer.
            /// </summary>
            private const int defaultBufferSize = 5 * 4096;

            private HttpContent content;
            private int bufferSize;
            private Action<long, long> progress;

            /// <summary>
            /// Constructor for the new object.
            /// </summary>
            /// <param name="content">Content to delegate to.</param>
            /// <param name="progress">Delegate for progress reporting.</param>
            public ProgressableStreamContent(HttpContent content, Action<long, long> progress)
                : this(content, defaultBufferSize, progress) { }

            /// <summary>
            /// Constructor for the new object.
            /// </summary>
            /// <param name="content">Content to delegate to.</param>
            /// <param name="bufferSize">The size, in bytes, of the buffer for data</param>
            /// <param name="progress">Delegate for progress reporting.</param>
            public ProgressableStreamContent(
                HttpContent content,
                int bufferSize,
                Action<long, long> progress)
            {
                if (content == null)
                {
                    throw new ArgumentNullException("content");
                }

                if (bufferSize <= 0)
                {
                    throw new ArgumentOutOfRangeException("bufferSize");
                }

                this.content = content;
                this.bufferSize = bufferSize;
                this.progress = progress;

                // The wrapped content's headers, Content-Type and Content-Length among them, are
                // copied so the request keeps them.
                foreach (var h in content.Headers)
                {
                    this.Headers.Add(h.Key, h.Value);
                }

                
            }

            /// <summary>
            /// Serialize the HTTP content to a stream as an asynchronous operation.
            /// </summary>
            /// <param name="stream">The target stream.</param>
            /// <param name="context">Information about the transport (channel binding token, for example). This parameter may be null.</param>
            /// <returns>
            /// A task that completes when the content has been written.
            /// </returns>
            protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                
                return Task.Run(async () =>
                {
                    var buffer = new Byte[this.bufferSize];
                    long size;
                    // The result is ignored; size is 0 when the wrapped content has no
                    // Content-Length.
                    TryComputeLength(out size);
                    long uploaded = 0;

                    using (var sinput = await content.ReadAsStreamAsync())
                    {
                        while (true)
                        {
                            var length = sinput.Read(buffer, 0, buffer.Length);
                            if (length <= 0) break;

                            uploaded += length;
                            // Reported before the chunk is written, so the count runs one chunk
                            // ahead of what the stream has accepted.
                            if (progress != null) progress(uploaded, size);

                            stream.Write(buffer, 0, length);
                            stream.Flush();
                        }
                    }

                    stream.Flush();
                });
            }

            /// <summary>
            /// Gets the length of the stream if a successful determination can be made.
            /// </summary>
            /// <param name="length">The computed length of the stream.</param>
            /// <returns>True if the length of the content could be determined, false if not.</returns>
            protected override bool TryComputeLength(out long length)
            {
                length = content.Headers.ContentLength.GetValueOrDefault();
                return content.Headers.ContentLength.HasValue;
            }

            /// <summary>
            /// Releases the unmanaged resources and disposes of the managed resources used by the
            /// wrapped content.
            /// </summary>
            /// <param name="disposing">
            /// true to release both managed and unmanaged resources; false to release only
            /// unmanaged resources.
            /// </param>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // This wrapper owns the wrapped content and disposes it too.
                    this.content.Dispose();
                }

                base.Dispose(disposing);
            }
        }//end nested class


        /// <summary>
        /// Returns default(T) for a null or unreadable stream, and disposes the stream once read.
        /// </summary>
        public static T DeserializeJsonFromStream<T>(Stream stream)
        {            
            if (stream == null || !stream.CanRead)
                return default(T);

            using (var sr = new StreamReader(stream))
            {
                using (var jtr = new JsonTextReader(sr))
                {
                    var jr = new JsonSerializer();
                    return jr.Deserialize<T>(jtr);
                }//end using
            }//end using
        }//end method

        /// <summary>
        /// Returns null for a null stream and disposes a non-null one.
        /// </summary>
        public static async Task<string> StreamToStringAsync(Stream stream)
        {
            string content = null;
            if (stream != null)
                using (var sr = new StreamReader(stream))
                    content = await sr.ReadToEndAsync();

            return content;
        }//end method

        /// <summary>
        /// Creates this thread's clients only if they are null, so repeat calls keep the same
        /// instances; the 1 day client is meant for long transfers.
        /// </summary>
        public static void InitTheHC()
        {
            if (threadHC == null)
            {
                threadHC = new HttpClient() { Timeout = TimeSpan.FromMinutes(2) };
            }//end if
            if (threadHC1Day == null)
            {
                threadHC1Day = new HttpClient() { Timeout = TimeSpan.FromDays(1) };
            }//end if
        }//end method

        public static string UseNewtonSoftToSerializeData(object obj)
        {
           return JsonConvert.SerializeObject(obj);            
        }//end method

         


    }//end class
}

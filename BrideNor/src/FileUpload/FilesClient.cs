// Client of the file web API (ports FILESVC/FILESVCS), in the shape NSwag writes, for
// CFileApiManager (BrideNor). Routes: a file is read with GET api/files/file/{id} (the address
// 005's CFileExt.Url builds); it is sent with POST api/files/file as the multipart field "file"
// and the server answers with the new file's id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace FileUpload
{
    public class FilesClient
    {
        private string _baseUrl = "";
        private HttpClient _httpClient;

        public FilesClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
            set { _baseUrl = value; }
        }

        /// <summary>
        /// Sends the file and returns the id the server gives it.
        /// </summary>
        public Task<string> UploadAsync(FileParameter file)
        {
            return UploadAsync(file, CancellationToken.None);
        }

        public async Task<string> UploadAsync(FileParameter file, CancellationToken cancellationToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, BaseUrl.TrimEnd('/') + "/api/files/file"))
            {
                var content = new MultipartFormDataContent("boundary" + Guid.NewGuid().ToString("N"));
                var fileContent = new StreamContent(file.Data);
                if (!string.IsNullOrEmpty(file.ContentType))
                    fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);
                content.Add(fileContent, "file", file.FileName ?? "file");
                request.Content = content;
                request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));

                using (var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    var headers = getHeaders(response);
                    var status = (int)response.StatusCode;
                    var responseText = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (status == 200)
                    {
                        try
                        {
                            return Newtonsoft.Json.JsonConvert.DeserializeObject<string>(responseText);
                        }
                        catch (Newtonsoft.Json.JsonException exception)
                        {
                            throw new ApiException("Could not deserialize the response body string as System.String.", status, responseText, headers, exception);
                        }
                    }
                    throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, responseText, headers, null);
                }
            }
        }

        /// <summary>
        /// Opens the file: the caller reads FileResponse.Stream and disposes the response.
        /// </summary>
        public Task<FileResponse> DownloadAsync(string id)
        {
            return DownloadAsync(id, CancellationToken.None);
        }

        public async Task<FileResponse> DownloadAsync(string id, CancellationToken cancellationToken)
        {
            if (id == null)
                throw new ArgumentNullException("id");

            var request = new HttpRequestMessage(HttpMethod.Get, BaseUrl.TrimEnd('/') + "/api/files/file/" + Uri.EscapeDataString(id));
            var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
            var headers = getHeaders(response);
            var status = (int)response.StatusCode;
            if (status == 200 || status == 206)
            {
                var responseStream = response.Content == null ? Stream.Null : await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
                return new FileResponse(status, headers, responseStream, request, response);
            }

            var responseText = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            response.Dispose();
            request.Dispose();
            throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, responseText, headers, null);
        }

        private static Dictionary<string, IEnumerable<string>> getHeaders(HttpResponseMessage response)
        {
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            if (response.Content != null)
            {
                foreach (var item in response.Content.Headers)
                    headers[item.Key] = item.Value;
            }
            return headers;
        }
    }

    public class FileParameter
    {
        public FileParameter(Stream data, string fileName, string contentType)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        public Stream Data { get; private set; }

        public string FileName { get; private set; }

        public string ContentType { get; private set; }
    }

    public class FileResponse : IDisposable
    {
        private IDisposable _request;
        private IDisposable _response;

        public int StatusCode { get; private set; }

        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; private set; }

        public Stream Stream { get; private set; }

        public FileResponse(int statusCode, IReadOnlyDictionary<string, IEnumerable<string>> headers, Stream stream, IDisposable request, IDisposable response)
        {
            StatusCode = statusCode;
            Headers = headers;
            Stream = stream;
            _request = request;
            _response = response;
        }

        public void Dispose()
        {
            Stream.Dispose();
            _response?.Dispose();
            _request?.Dispose();
        }
    }

    public class ApiException : Exception
    {
        public int StatusCode { get; private set; }

        /// <summary>
        /// The body of the answer, as text.
        /// </summary>
        public string Response { get; private set; }

        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; private set; }

        public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message, innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}

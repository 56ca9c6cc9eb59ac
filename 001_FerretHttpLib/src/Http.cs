/*
 * Sends one HTTP GET or POST through HttpWebRequest and passes the response to a single handler
 * chosen by the builder calls. Each Download/GetFileInfo call replaces onResponse, so the last one
 * made before Go wins. Until one is made, the handler reads the body as text for OnSuccess. Go
 * runs Run on the thread pool: Run builds the request, writes the multipart body for POST through
 * WriteForm, then gives the open response to onResponse and disposes it afterwards. Any exception,
 * from the request or from a handler, reaches onFail as a WebException.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Ferret.HttpLib
{
    /// <summary>
    /// Fluent request: Get or Post makes it, one of DownloadTo/DownloadFileText/DownloadImage/
    /// GetFileInfo/Upload says what is done with the response, and Go sends it on a worker thread.
    /// Results and failures arrive only through the callbacks.
    /// </summary>
    public class Http
    {
        private readonly string method, url, referer, userAgent;
        /// <summary>
        /// Fixed by the constructor; Run turns rFrom and rTo into the Range header.
        /// </summary>
        private readonly int rFrom, rTo;
        /// <summary>
        /// The one response handler Run calls; every output-choosing builder method overwrites it,
        /// dropping callbacks captured by earlier calls.
        /// </summary>
        private Action<HttpWebResponse> onResponse;
        private Action<string> onSuccess;
        /// <summary>
        /// Only DownloadTo(file) and DownloadFileText set this, and a null argument there keeps the
        /// previous value.
        /// </summary>
        private Action<WebException> onFail;
        /// <summary>
        /// files, formValues and the upload callbacks are read only by WriteForm, which runs only
        /// for POST.
        /// </summary>
        private NamedFileStream[] files;
        private object formValues;
        private Action<long, long?> onUploadProgress;
        private Action<long?> onUploadComplete;

        private Http(string method, string url, string referer, int rFrom, int rTo, string userAgent)
        {
            this.method = method;
            this.url = url;
            this.referer = referer;
            this.rFrom = rFrom;
            this.rTo = rTo;
            this.userAgent = userAgent;
            // The lambda reads the field onSuccess when the response arrives, so OnSuccess may be
            // called after construction and still be used.
            onResponse = res => onSuccess?.Invoke(ReadText(res));
        }

        /// <summary>
        /// rTo &lt; 0 asks from rFrom to the end; rFrom 0 with rTo -1 asks for the whole body.
        /// </summary>
        public static Http Get(string url, string referer = null, int rFrom = 0, int rTo = -1, string userAgent = null)
        {
            return new Http("GET", url, referer, rFrom, rTo, userAgent);
        }
        public static Http Post(string url)
        {
            // POST never gets a Range header: rFrom 0 with rTo -1 takes neither branch in Run.
            return new Http("POST", url, null, 0, -1, null);
        }

        public Http DownloadTo(string fileName, Action<long, long?> onProgress = null, Action<WebHeaderCollection> onSuccess = null, Action<WebException> onFailed = null)
        {
            onFail = onFailed ?? onFail;
            onResponse = res =>
            {
                // File.Create truncates an existing file, and the file is closed before onSuccess
                // runs so the callback can open it.
                using (var file = File.Create(fileName))
                    Copy(res.GetResponseStream(), file, res.ContentLength, onProgress);
                // The parameter onSuccess hides the field, so a callback set by OnSuccess is not
                // called on this path.
                onSuccess?.Invoke(res.Headers);
            };
            return this;
        }
        public Http DownloadTo(Action<byte[]> onSuccess)
        {
            onResponse = res =>
            {
                var ms = new MemoryStream();
                Copy(res.GetResponseStream(), ms, res.ContentLength, null);
                onSuccess?.Invoke(ms.ToArray());
            };
            return this;
        }
        public Http DownloadFileText(Action<string> onSuccess, Action<WebException> onFailed = null)
        {
            onFail = onFailed ?? onFail;
            onResponse = res => onSuccess?.Invoke(ReadText(res));
            return this;
        }
        public Http DownloadImage(Action<Image> onSuccess)
        {
            onResponse = res =>
            {
                var ms = new MemoryStream();
                Copy(res.GetResponseStream(), ms, res.ContentLength, null);
                // Copy leaves the position at the end; rewinding lets decoding start at the first
                // byte.
                ms.Position = 0;
                // ms is not disposed; an Image made by FromStream needs its stream open for as
                // long as the Image lives.
                onSuccess?.Invoke(Image.FromStream(ms));
            };
            return this;
        }
        /// <summary>
        /// Hands on the response headers and length without reading the body.
        /// </summary>
        public Http GetFileInfo(Action<WebHeaderCollection, long> onCompleted)
        {
            // ContentLength is -1 when the server sends no length; the unread body is closed with
            // the response in Run.
            onResponse = res => onCompleted?.Invoke(res.Headers, res.ContentLength);
            return this;
        }
        /// <summary>
        /// Sends the files and the public properties of formValues as multipart/form-data;
        /// OnSuccess then gets the response text.
        /// </summary>
        public Http Upload(NamedFileStream[] files, object formValues, Action<long, long?> onProgress = null, Action<long?> onComplete = null)
        {
            // Only stored here; nothing is sent until Go.
            this.files = files;
            this.formValues = formValues;
            onUploadProgress = onProgress;
            onUploadComplete = onComplete;
            return this;
        }
        public Http OnSuccess(Action<string> onSuccess)
        {
            this.onSuccess = onSuccess;
            return this;
        }

        public void Go()
        {
            // Returns at once and the Task is not kept, so the outcome arrives only through
            // callbacks, on a pool thread.
            Task.Run(() => Run());
        }

        private void Run()
        {
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method;
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                if (referer != null) req.Referer = referer;
                if (userAgent != null) req.UserAgent = userAgent;
                // Example: rFrom 0, rTo 499 sends "bytes=0-499"; rFrom 100, rTo -1 sends
                // "bytes=100-"; the defaults send no Range.
                if (rTo >= 0) req.AddRange(rFrom, rTo);
                else if (rFrom > 0) req.AddRange(rFrom);
                // The body must be written before GetResponse, which sends the request.
                if (method == "POST") WriteForm(req);
                // The response is disposed when the handler returns, so handlers must finish
                // reading before then.
                using (var res = (HttpWebResponse)req.GetResponse())
                    onResponse(res);
            }
            catch (Exception ex)
            {
                // Other exceptions, such as an IOException from File.Create, are wrapped with
                // their message and inner exception; when onFail is null they are dropped.
                onFail?.Invoke(ex as WebException ?? new WebException(ex.Message, ex));
            }
        }

        private void WriteForm(HttpWebRequest req)
        {
            string boundary = "----" + Guid.NewGuid().ToString("N");
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            var body = new MemoryStream();
            // Each public property becomes a text field whose value is its interpolated ToString;
            // a null value becomes empty text.
            if (formValues != null)
                foreach (var p in formValues.GetType().GetProperties())
                    Write(body, $"--{boundary}\r\nContent-Disposition: form-data; name=\"{p.Name}\"\r\n\r\n{p.GetValue(formValues)}\r\n");
            foreach (var f in files ?? new NamedFileStream[0])
            {
                Write(body, $"--{boundary}\r\nContent-Disposition: form-data; name=\"{f.Name}\"; filename=\"{Path.GetFileName(f.FileName)}\"\r\nContent-Type: {f.ContentType}\r\n\r\n");
                // Each file stream is disposed once copied into the body.
                using (f.Stream) f.Stream.CopyTo(body);
                Write(body, "\r\n");
            }
            // The closing boundary with trailing "--" ends the multipart body.
            Write(body, $"--{boundary}--\r\n");
            body.Position = 0;
            // The whole body is buffered first so its length is known before the request stream
            // opens.
            req.ContentLength = body.Length;
            using (var rs = req.GetRequestStream())
                Copy(body, rs, body.Length, onUploadProgress);
            onUploadComplete?.Invoke(body.Length);
        }

        private static void Write(Stream body, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            body.Write(bytes, 0, bytes.Length);
        }

        private static string ReadText(HttpWebResponse res)
        {
            // UTF-8 unless the Content-Type names a charset.
            Encoding enc = Encoding.UTF8;
            var ct = res.ContentType ?? "";
            // Example: "text/html; charset=\"gbk\"; x" gives the text after "charset=", cut at ';'
            // and trimmed of quotes and spaces, which is gbk.
            int i = ct.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            try
            {
                // An unknown charset name throws ArgumentException, which is caught so UTF-8
                // stays.
                if (i >= 0)
                    enc = Encoding.GetEncoding(ct.Substring(i + 8).Split(';')[0].Trim('"', ' '));
            }
            catch (ArgumentException)
            {
            }
            using (var reader = new StreamReader(res.GetResponseStream(), enc))
                return reader.ReadToEnd();
        }

        private static void Copy(Stream from, Stream to, long length, Action<long, long?> onProgress)
        {
            var buffer = new byte[8192];
            long copied = 0;
            int n;
            // Read returns 0 only at the end of the stream.
            while ((n = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, n);
                copied += n;
                // Called after each chunk of up to 8192 bytes; a negative length, such as -1 for
                // no Content-Length, is reported as a null total.
                onProgress?.Invoke(copied, length >= 0 ? length : (long?)null);
            }
        }
    }
}

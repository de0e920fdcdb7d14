// Stand-in web server of this project (used because Debian's xsp4 does not start under this Mono); written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Hosting;
using Microsoft.Win32.SafeHandles;

namespace WebHost
{
    // Connects one HttpListener request/response to the ASP.NET pipeline.
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        readonly HttpListenerRequest request;
        readonly HttpListenerResponse response;
        readonly string path;      // decoded path, e.g. "/Desktop.aspx"
        readonly string query;     // raw query string without '?'
        readonly byte[] body;      // the whole posted body, read up front
        readonly MemoryStream pending = new MemoryStream();
        bool headersSent;
        bool finished;
        EndOfSendNotification endOfSend;
        object endOfSendData;

        public ListenerWorkerRequest(HttpListenerContext context)
            : this(context, SplitUrl(context.Request.RawUrl))
        {
        }

        ListenerWorkerRequest(HttpListenerContext context, string[] url)
            : base(url[0].TrimStart('/'), url[1], null) // SimpleWorkerRequest wants the page without the leading '/'
        {
            request = context.Request;
            response = context.Response;
            path = url[0];
            query = url[1];

            using (var ms = new MemoryStream())
            {
                if (request.HasEntityBody)
                    request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
        }

        static string[] SplitUrl(string rawUrl)
        {
            int q = rawUrl.IndexOf('?');
            string p = q < 0 ? rawUrl : rawUrl.Substring(0, q);
            return new[] { Uri.UnescapeDataString(p), q < 0 ? "" : rawUrl.Substring(q + 1) };
        }

        // ---- request line and URL ----
        public override string GetHttpVerbName() { return request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + request.ProtocolVersion.Major + "." + request.ProtocolVersion.Minor; }
        public override string GetRawUrl() { return request.RawUrl; }
        public override string GetUriPath() { return path; }
        public override string GetFilePath() { return path; }
        /// <summary>
        /// Always empty, so trailing path info is never split off the file path as
        /// HttpWorkerRequest allows a host to do.
        /// </summary>
        public override string GetPathInfo() { return ""; }
        public override string GetFilePathTranslated() { return MapPath(path); }
        public override string GetQueryString() { return query; }
        public override byte[] GetQueryStringRawBytes() { return System.Text.Encoding.ASCII.GetBytes(query); }
        public override string GetProtocol() { return "http"; }
        /// <summary>
        /// Always plain http, even on a listener where HttpListenerRequest.IsSecureConnection is
        /// true.
        /// </summary>
        public override bool IsSecure() { return false; }

        // ---- connection ----
        public override string GetLocalAddress() { return request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return request.LocalEndPoint.Port; }
        public override string GetServerName() { return request.Url.Host; }
        public override string GetRemoteAddress() { return request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return request.RemoteEndPoint.Port; }
        public override string GetRemoteName() { return GetRemoteAddress(); }
        /// <summary>
        /// Turns false only once EndOfRequest has run; a client that has dropped is not detected.
        /// </summary>
        public override bool IsClientConnected() { return !finished; }

        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                // "CGI..." stops Mono's HttpResponse from writing chunk framing into the body;
                // HttpListener does the chunking itself.
                case "GATEWAY_INTERFACE": return "CGI/1.1";
                case "SERVER_PROTOCOL": return GetHttpVersion();
                case "SERVER_SOFTWARE": return "WebHost";
                case "HTTPS": return "off";
                default: return base.GetServerVariable(name);
            }
        }

        // ---- request headers ----
        public override string GetKnownRequestHeader(int index)
        {
            return request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var list = new List<string[]>();
            foreach (string name in request.Headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                    list.Add(new[] { name, request.Headers[name] });
            }
            return list.ToArray();
        }

        // ---- request body (read completely in the constructor) ----
        public override byte[] GetPreloadedEntityBody() { return body.Length == 0 ? null : body; }
        public override int GetPreloadedEntityBodyLength() { return body.Length; }
        public override int GetTotalEntityBodyLength() { return body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; } // nothing left after the preload

        // ---- response ----
        public override void SendStatus(int statusCode, string statusDescription)
        {
            response.StatusCode = statusCode;
            if (!string.IsNullOrEmpty(statusDescription))
                response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SetHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            SetHeader(name, value);
        }

        void SetHeader(string name, string value)
        {
            switch (name.ToLowerInvariant())
            {
                case "content-length": response.ContentLength64 = long.Parse(value); break;
                case "content-type": response.ContentType = value; break;
                case "transfer-encoding": break; // HttpListener chunks by itself when there is no length
                // Keep-Alive is dropped too; only "Connection: close" changes KeepAlive.
                case "keep-alive": break;
                case "connection":
                    if (value.Equals("close", StringComparison.OrdinalIgnoreCase))
                        response.KeepAlive = false;
                    break;
                case "date":
                case "server": response.Headers.Set(name, value); break;
                default: response.Headers.Add(name, value); break; // Set-Cookie may come several times
            }
        }

        public override void SendCalculatedContentLength(int contentLength)
        {
            response.ContentLength64 = contentLength;
        }

        public override void SendCalculatedContentLength(long contentLength)
        {
            response.ContentLength64 = contentLength;
        }

        public override bool HeadersSent() { return headersSent; }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            // Bytes are only buffered here; nothing reaches the client until FlushResponse writes
            // and clears the buffer.
            pending.Write(data, 0, length);
        }

        public override void SendResponseFromMemory(IntPtr data, int length)
        {
            var bytes = new byte[length];
            Marshal.Copy(data, bytes, 0, length);
            pending.Write(bytes, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                CopyFile(fs, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var fs = new FileStream(new SafeFileHandle(handle, false), FileAccess.Read))
                CopyFile(fs, offset, length);
        }

        void CopyFile(FileStream fs, long offset, long length)
        {
            if (length < 0)
                length = fs.Length - offset;
            fs.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[64 * 1024];
            while (length > 0)
            {
                int n = fs.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
                if (n <= 0)
                    break;
                pending.Write(buffer, 0, n);
                length -= n;
            }
        }

        public override void FlushResponse(bool finalFlush)
        {
            if (finished)
                return;
            bool isHead = request.HttpMethod == "HEAD";
            if (!headersSent)
            {
                // Whole response in hand and no length given: send it with a Content-Length.
                if (finalFlush && !isHead && response.Headers["Content-Length"] == null && response.ContentLength64 == 0)
                    response.ContentLength64 = pending.Length;
                headersSent = true;
            }
            if (pending.Length > 0 && !isHead)
                response.OutputStream.Write(pending.GetBuffer(), 0, (int)pending.Length);
            pending.SetLength(0);
        }

        public override void CloseConnection()
        {
            // This only turns keep-alive off; the response stays open until EndOfRequest closes
            // it.
            response.KeepAlive = false;
        }

        public override void SetEndOfSendNotification(EndOfSendNotification callback, object extraData)
        {
            endOfSend = callback;
            endOfSendData = extraData;
        }

        public override void EndOfRequest()
        {
            if (finished)
                return;
            try
            {
                FlushResponse(true);
                finished = true;
                response.Close();
            }
            catch (Exception ex)
            {
                finished = true;
                Console.Error.WriteLine("WebHost: sending " + request.RawUrl + " failed: " + ex.Message);
                try { response.Abort(); } catch { }
            }
            if (endOfSend != null)
                endOfSend(this, endOfSendData);
        }
    }
}

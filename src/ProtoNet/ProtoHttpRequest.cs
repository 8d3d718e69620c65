/*
 * Sends one HTTP/1.0 POST over a raw TcpClient and reads back the status line, the headers and a
 * Content-Length body without blocking. The constructor builds the whole request into a
 * MemoryStream and starts the connect. The caller then polls Update, which moves through Connect,
 * SendData, ReadHeader and ReadBody and returns as soon as a step has nothing ready. The same
 * buffer holds the outgoing request until the headers are parsed, then holds only the response
 * body that Text, Bytes and WriteTo expose.
 */
namespace ProtoNet {
    using System;
    using System.IO;
    using System.Text;
    using System.Net.Sockets;
    using System.Collections.Generic;

    public class ProtoHttpRequest : IDisposable
    {
        /// <summary>
        /// Current step of the state machine; Update advances it, and SetError forces CompleteError
        /// from any step.
        /// </summary>
        ProtoHttpRequest.Status status;
        Uri uri;
        TcpClient tcpClient;
        NetworkStream tcpStream;
        /// <summary>
        /// Pending BeginConnect or BeginWrite; Connect and SendData poll its IsCompleted instead of
        /// blocking.
        /// </summary>
        IAsyncResult asyncResult;
        /// <summary>
        /// ReadBody stops once contentRecved reaches this value, which comes from the
        /// Content-Length header.
        /// </summary>
        int contentRecved;
        int contentLength;
        byte[] bufferByte;
        MemoryStream buffer;

        public int statusCode { get; private set; }
        public string headersRaw { get; private set; }
        public Dictionary<string, string> headers { get; private set; }

        public ProtoHttpRequest(string url, byte[] bodyBytes, string contentType = null) :
                this(new Uri(url), bodyBytes, 0, contentType)
        {
        }
        public ProtoHttpRequest(Uri uri, byte[] bodyBytes, int offset = 0, string contentType = null) :
                this(uri, bodyBytes, offset, bodyBytes.Length - offset, contentType)
        {
        }
        public ProtoHttpRequest(Uri uri, byte[] bodyBytes, int offset, int count, string contentType = null)
        {
            // Starting at CompleteError means a failed lookup or any exception below leaves the
            // request already done with an error; only a started connect moves it to Connect.
            status = ProtoHttpRequest.Status.CompleteError;

            try {
                this.uri = uri;

                // HTTPリクエストの構築
                string strBuilder = "POST " + uri.PathAndQuery + " HTTP/1.0\r\n";
                // The charset is always UTF-8, e.g. "application/json" is sent as "Content-Type:
                // application/json; charset=utf-8".
                if (!string.IsNullOrEmpty(contentType)) {
                    strBuilder += string.Format("Content-Type: {0}; charset=utf-8\r\n", contentType);
                }
                // Announces count, not the array length, so only the bytes from offset to offset +
                // count are sent.
                strBuilder += "Content-Length: " + count + "\r\n";
                strBuilder += "\r\n";

                buffer = new MemoryStream();

                var headerBytes = Encoding.UTF8.GetBytes(strBuilder);
                buffer.Write(headerBytes, 0, headerBytes.Length);
                // Header and body share one buffer so Connect can send the whole request with a
                // single BeginWrite.
                buffer.Write(bodyBytes, offset, count);

                // 解決済みのIPアドレス
                // NetAddressInfo で名前解決しておくこと
                var resolvedIpAddress = NetAddressInfo.ResolvedIPAddress(uri.Host);
                if (resolvedIpAddress != null) {
                    tcpClient = new TcpClient(resolvedIpAddress.AddressFamily);
                    // Connects to the already resolved address on the URI's port; the host name is
                    // not looked up here.
                    asyncResult = tcpClient.BeginConnect(resolvedIpAddress, uri.Port, null, null);
                    status = ProtoHttpRequest.Status.Connect;
                }
            } catch (Exception e) {
                UnityEngine.Debug.Log("ProtoHttpRequest connect e = " + e.ToString());
            }
        }

        public bool IsDone {
            get { return status == ProtoHttpRequest.Status.Complete || status == ProtoHttpRequest.Status.CompleteError; }
        }
        public bool IsError {
            // Also true while the request is still in progress, so check IsDone first.
            get { return status != ProtoHttpRequest.Status.Complete; }
        }
        public bool IsSuccess {
            get { return status == ProtoHttpRequest.Status.Complete; }
        }

        public string Text {
            // After completion this is the response body; before the headers arrive it is the
            // outgoing request.
            get { return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length); }
        }
        public byte[] Bytes {
            get { return buffer.ToArray(); }
        }
        public string GetHeader(string name) {
            // Case-insensitive, because ParseHeaders uses OrdinalIgnoreCase; a missing header, or
            // any lookup before parsing, gives an empty string, not null.
            if (headers != null && headers.ContainsKey(name)) {
                return headers[name];
            }
            return string.Empty;
        }


        // **** application request ****
        public void WriteTo(Stream stream)
        {
            stream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
        }

        // **** async request update ****
        public void Update()
        {
            // Several steps can finish in one call when their data is already there.
            while (!IsDone)
            {
                switch (status)
                {
                    case ProtoHttpRequest.Status.Connect:
                        // False means not ready or failed; the next call resumes at the same
                        // state, or stops if SetError ran.
                        if (!Connect())
                            return;
                        status = ProtoHttpRequest.Status.SendData;
                    break;
                    case ProtoHttpRequest.Status.SendData:
                        if (!SendData())
                            return;
                        status = ProtoHttpRequest.Status.ReadHeader;
                    break;
                    case ProtoHttpRequest.Status.ReadHeader:
                        if (!ReadHeader())
                            return;
                        // A Content-Length of 0 completes without entering ReadBody.
                        status = (contentLength == 0) ? ProtoHttpRequest.Status.Complete : ProtoHttpRequest.Status.ReadBody;
                    break;
                    case ProtoHttpRequest.Status.ReadBody:
                        if (ReadBody())
                            status = ProtoHttpRequest.Status.Complete;
                        // Returns after one read, so the body arrives at most one chunk per Update
                        // call.
                        return;
                }
            }
        }


        // **** HTTPリクエストの送信 ****
        bool Connect()
        {
            if (!asyncResult.IsCompleted)
                return false;
            try {
                tcpClient.EndConnect(asyncResult);
                asyncResult = null;
                tcpStream = tcpClient.GetStream();
                asyncResult = tcpStream.BeginWrite(buffer.GetBuffer(), 0, (int)buffer.Length, null, null);
            } catch (Exception e) {
                UnityEngine.Debug.Log("ProtoHttpRequest.Connect " + e.ToString());
                asyncResult = null;
                return SetError();
            }
            return true;
        }
        bool SendData() {
            if (!asyncResult.IsCompleted)
                return false;
            try {
                tcpStream.EndWrite(asyncResult);
                asyncResult = null;
            } catch (Exception e) {
                UnityEngine.Debug.Log("ProtoHttpRequest.SendData " + e.ToString());
                return SetError();
            } finally {
                asyncResult = null;
            }
            return true;
        }

        // **** HTTPレスポンスの受信 ****
        bool ReadHeader()
        {
            try {
                // Reads one byte at a time, and only while data is already buffered, so no byte
                // past the blank line that ends the headers is taken.
                while (tcpStream.DataAvailable) {
                    if (bufferByte == null) bufferByte = new byte[1];
                    var read = tcpStream.Read(bufferByte, 0, 1);
                    headersRaw += Encoding.UTF8.GetString(bufferByte, 0, read);

                    // ヘッダの受信が完了
                    if (headersRaw.EndsWith("\r\n\r\n")) {
                        headers = ParseHeaders(headersRaw);
                        if (headers == null)
                            return SetError();
                        // A missing, non-numeric or negative Content-Length fails the request;
                        // "Content-Length: 42" sets contentLength to 42.
                        if (!int.TryParse(GetHeader("Content-Length"), out contentLength) || contentLength < 0) {
                            return SetError();
                        }

                        // Drops the request bytes so the buffer now collects only the body.
                        buffer.SetLength(0);
                        buffer.Position = 0;
                        return true;
                    }
                }
            } catch (Exception e) {
                UnityEngine.Debug.Log("ProtoHttpRequest.ReadHeader " + e.ToString());
                return SetError();
            }
            return false;
        }
        bool ReadBody()
        {
            try {
                if (tcpStream.DataAvailable) {
                    // At least one byte, at most what the socket reports and never past the
                    // announced length; with length 100, 40 read and 500 available, the chunk is
                    // 60.
                    var chunk = new byte[Math.Min(Math.Max(tcpClient.Available, 1), contentLength - contentRecved)];
                    var length = tcpStream.Read(chunk, 0, chunk.Length);
                    buffer.Write(chunk, 0, length);
                    contentRecved += length;
                    if (contentRecved >= contentLength)
                        return true;
                }
            } catch (Exception e) {
                UnityEngine.Debug.Log("ProtoHttpRequest.ReadBody " + e.ToString());
                return SetError();
            }
            return false;
        }
        Dictionary<string, string> ParseHeaders(string headers) {
            // Splitting on "\n" leaves a trailing "\r" on each line; header values are trimmed
            // below.
            var rows = headers.Split("\n".ToCharArray());
            if (rows.Length <= 0) return null;
            // The code is the second space-separated field, so "HTTP/1.1 200 OK" gives 200;
            // without a numeric second field parsing fails.
            var rawStatusCode = rows[0].Split(" ".ToCharArray());

            if (2 > rawStatusCode.Length) return null;
            int statusCode = 0;
            if (!int.TryParse(rawStatusCode[1], out statusCode)) return null;

            // Set before the headers are read, so it holds a value even if the Content-Length
            // check later fails.
            this.statusCode = statusCode;

            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in rows) {
                if (item.Contains(":")) {
                    // Only the text before the second colon is kept. A value that contains a
                    // colon, such as a time, is cut short. A repeated header name keeps the last
                    // value.
                    var x = item.Split(":".ToCharArray());
                    result[x[0]] = x[1].Trim();
                }
            }
            return result;
        }
        /// <summary>
        /// Returning false lets callers write "return SetError();", which stops Update as the
        /// status becomes CompleteError.
        /// </summary>
        bool SetError() {
            status = ProtoHttpRequest.Status.CompleteError;
            return false;
        }


        // **** IDisposable ****
        public void Dispose() {
            // ローカルバッファを開放
            if (buffer != null) {
                try {
                    buffer.Dispose();
                } catch {
                }
                buffer = null;
            }

            // 通信用のリソースを解放
            if (tcpClient != null) {
                if (asyncResult != null) {
                    asyncResult = null;
                }
                if (tcpStream != null) {
                    try {
                        tcpStream.Close();
                    } catch {
                    }
                    tcpStream = null;
                }
                try {
                    tcpClient.Close();
                } catch {
                }
                tcpClient = null;
            }
        }


        // **** 内部列挙型 ****
        enum Status
        {
            Connect,     // connection to HTTP server
            SendData,
            ReadHeader,  // header read of HTTP response
            ReadBody,    // content read of HTTP response
            Complete,
            CompleteError
        }
        enum Result
        {
            Continue,
            Success,
            Error
        }
    }
}

namespace ProtoNet {
    using System;

    /// <summary>
    /// ProtoClientHttp over ProtoHttpRequest: one request at a time, advanced by Update, so the
    /// callback runs on the thread that calls Update.
    /// </summary>
    public class ProtoHttpClient : ProtoClientHttp
    {
        ProtoHttpRequest request;
        int requestParam;
        PacketStream requestReadBuffer;
        ProtoHttpCallback requestCallback;

        /// <summary>true while a request waits for its response.</summary>
        public bool IsRequesting {
            get { return request != null; }
        }

        public void RequestProto(Uri uri, PacketStream data, int param, PacketStream readBuffer, ProtoHttpCallback callback, string contentType = null) {
            CancelRequest();

            request = new ProtoHttpRequest(uri, data.GetBuffer(), 0, (int)data.Length, contentType);
            requestParam = param;
            requestReadBuffer = readBuffer;
            requestCallback = callback;
        }

        public void CancelRequest() {
            if (request != null) {
                request.Dispose();
                request = null;
            }
            requestCallback = null;
        }

        /// <summary>
        /// Advances the request. When it ends, the response body is put into the read buffer
        /// (position 0) and the callback gets the HTTP status as a ProtoResult; a request that got
        /// no response reports RequestTimeout.
        /// </summary>
        public void Update() {
            if (request == null)
                return;

            request.Update();
            if (!request.IsDone)
                return;

            ProtoResult result = ProtoResult.RequestTimeout;
            PacketStream readBuffer = requestReadBuffer;
            readBuffer.SetLength(0);
            if (request.IsSuccess) {
                result = ProtoHttpStatus.ConvertStatus(request.statusCode);
                byte[] body = request.Bytes;
                readBuffer.Write(body, 0, body.Length);
                readBuffer.Position = 0;
            }

            ProtoHttpCallback callback = requestCallback;
            int param = requestParam;
            CancelRequest();

            if (callback != null)
                callback(param, result, readBuffer);
        }
    }
}

namespace ProtoNet
{
    /// <summary>
    /// HTTP 프로토콜 처리 재정의시 사용.
    /// </summary>
    public interface ProtoClientHttp
    {
        /// <summary>
        /// The callback gets back the same param, so the caller can match each response to its
        /// request.
        /// </summary>
        void RequestProto(System.Uri uri, PacketStream data, int param, PacketStream readBuffer, ProtoHttpCallback callback, string contentType = null);

        void CancelRequest();
    }
}

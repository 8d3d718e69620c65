namespace ProtoNet
{
    /// <summary>
    /// HTTP 통신 상태 코드 
    /// </summary>
    public enum ProtoHttpStatusCode
    {
        /// <summary>
        /// 성공.
        /// </summary>
        Success = 200,

        /// <summary>
        /// 잘못된 요청.
        /// </summary>
        BadRequest = 400,

        /// <summary>
        /// 세션 만료.
        /// </summary>
        SessionExpired = 401,

        /// <summary>
        /// 세션 에러.
        /// </summary>
        SessionError = 478,

        /// <summary>
        /// 요청시간 만료.
        /// </summary>
        RequestTimeout = 479,

        /// <summary>
        /// 서버 에러.
        /// </summary>
        ServerError = 450,
    }

    /// <summary>
    /// HTTP 콜백 함수.
    /// </summary>
    public delegate void ProtoHttpCallback(int param, ProtoResult error, PacketStream readBuffer);
}

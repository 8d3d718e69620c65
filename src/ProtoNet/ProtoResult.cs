namespace ProtoNet
{
    /// <summary>
    /// 프로토 콜 호출 결과.
    /// </summary>
    public enum ProtoResult
    {
        /// <summary>
        /// 성공.
        /// </summary>
        Success = 0,

        /// <summary>
        /// 서버 처리 에러.
        /// </summary>
        ServerError = -1,

        /// <summary>
        /// 파라미터 문제.
        /// </summary>
        ParameterError = -2,

        /// <summary>
        /// DB 문제.
        /// </summary>
        DatabaseError = -3,

        /// <summary>
        /// 게임 데이터 에러
        /// </summary>
        GameDataError = -4,

        /// <summary>
        /// 요청 시간 만료.
        /// </summary>
        RequestTimeout = -100,

        /// <summary>
        /// 세션 만료.
        /// </summary>
        SessionExpired = -101,

        /// <summary>
        /// 잘못된 요청.
        /// </summary>
        BadRequest = -102,

        /// <summary>
        /// 파싱 에러.
        /// </summary>
        ParseError = -103,

        /// <summary>
        /// 프로토콜 빌드 에러.
        /// </summary>
        BuildError = -104,

        /// <summary>
        /// 세션 에러.
        /// </summary>
        SessionError = -105,

        /// <summary>
        /// Unlike the other codes, this one has no summary.
        /// </summary>
        ContentsBlock = -200,
    }
}

namespace ProtoNet
{
    /// <summary>
    /// 암호식 종류
    /// </summary>
    public enum CryptoType : int
    {
        /// <summary>
        /// The order matters: the numeric value of each member is the crypto kind that is sent.
        /// </summary>
        NONE = 0,				// 암호화 없음(>_<)
        RSA,					// RSA
        AES,					// AES256CBC
        EMT,					// 맵에뮬레이터
    }

    /// <summary>
    /// 결과 플래그 타입
    /// </summary>
    public enum ProtoResultFlagType
    {
        /// <summary>
        /// A bit value, so it is checked alongside any other flags in the same field.
        /// </summary>
        VersionScript = 0x04,
    }

    /// <summary>
    /// 결과 플래그 인터페이스
    /// </summary>
    public interface ProtoResultFlag
    {
        bool GetFlag(ProtoResultFlagType flagType);
    }
}

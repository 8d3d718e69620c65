/*
 * Defines the binary request and response packets and their builders. A packet is an unencrypted
 * header followed by a body whose first bytes are fixed fields and whose remainder is a payload,
 * usually a length-prefixed protobuf message. Build writes the fixed fields and the payload into
 * content, encrypts that body by the packet's crypto type, then rewrites content as header plus
 * encrypted body, with length set to the total. Parse reverses this: it checks the header length
 * against the data, decrypts or copies the body into content and reads the fixed fields, after
 * which GetObjectStream points at the payload.
 */
namespace ProtoNet {
    using System;

    /// <summary>
    /// Owns the content stream, which holds either a decoded body or a built packet, and releases
    /// it once.
    /// </summary>
    public abstract class ProtoPacketBase : PacketBuilder, IDisposable
    {
        bool disposed;
        public PacketStream content;
        public object httpMessage;
        public object httpResult;

        protected ProtoPacketBase() { }

        protected virtual void Dispose(bool disposing) {
            // The disposed flag turns a second Dispose into a no-op; content is the only resource
            // freed.
            if (disposing && !disposed) {
                disposed = true;
                if (content != null)
                    content.Dispose();
            }
        }

        /// <summary>使用中のリソースをすべて解放する</summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>オブジェクトがDispose済みかどうかをチェックし、済みならObjectDisposedExceptionをスローする</summary>
        void CheckDisposed() {
            if (disposed)
                throw new ObjectDisposedException(this.GetType().FullName);
        }
    }

    /// <summary>
    /// リクエストパケット
    /// </summary>
    public class ProtoRequest : ProtoPacketBase
    {
        /// <summary>
        /// The header is never encrypted; received bodies are read from this offset for both
        /// copying and decryption.
        /// </summary>
        public const int HeaderSize = 4 + 1 + 8;    // length:4 + cryptoType:1 + sessionId:8
        public const int BodyOffset = 8;            // sessionKey:4 + seq:2 + protocol:2
        /// <summary>
        /// A request is therefore at least 13 + 8 = 21 bytes: header plus fixed body fields, with
        /// no payload.
        /// </summary>
        public const int MinimumSize = HeaderSize + BodyOffset;

        /// <summary>
        /// Whole packet size in bytes, header included; Build sets it and ParseHeader checks it
        /// against the data size.
        /// </summary>
        public UInt32 length;

        // Header
        public UInt64 sessionId;    // セッションID
        public byte cryptoType;     // CryptoType

        // Body
        public UInt32 sessionKey;   // セッションキー
        public UInt16 seq;          // リプライシーケンス
        public UInt16 protocol;     // プロトコルID

        /// <summary>暗号タイプを設定</summary>
        public void SetCryptoType(CryptoType type) { cryptoType = (byte)type; }
        /// <summary>暗号タイプを取得</summary>
        public CryptoType GetCryptoType() { return (CryptoType)cryptoType; }

        /// <summary>ヘッダーをシリアライズする</summary>
        public override void SerializeHeader(PacketArchive ar) {
            // This order fixes the wire layout: length, then cryptoType, then sessionId, unlike
            // the order the fields are declared in.
            ar.Serialize(ref length);
            ar.Serialize(ref cryptoType);
            ar.Serialize(ref sessionId);
        }

        /// <summary>データの直列化処理を行う</summary>
        public override void Serialize(PacketArchive ar) {
            // These fields fill the first BodyOffset bytes of the plaintext body, ahead of the
            // payload.
            ar.Serialize(ref sessionKey);
            ar.Serialize(ref seq);
            ar.Serialize(ref protocol);
        }

        /// <summary>オブジェクト領域(読み込み設定済み)</summary>
        public PacketStream GetObjectStream() {
            // Skips the fixed fields so reading starts at the payload; meaningful only after
            // ParseBody, when content holds the decoded body and not a built packet.
            content.Position = BodyOffset;
            return content;
        }

        /// <summary>
        /// リクエスト生成
        /// </summary>
        public static class Builder {

            /// <summary>
            /// データからリクエスト単位で解析する
            /// </summary>
            public static ProtoRequest Parse(PacketStream data, byte[] aeskey) {
                // Exceptions from decryption or body parsing are swallowed; the partial request is
                // disposed and null returned, so callers get either a parsed request or null.
                var request = ParseHeader(data);
                if (request != null) {
                    try {
                        if (ParseBody(request, data, aeskey)) {
                            return request;
                        }
                    } catch (Exception) {
                    }
                    request.Dispose();
                }
                return null;
            }

            /// <summary>
            /// ヘッダだけがパースされた状態から解析する
            /// </summary>
            public static ProtoRequest ParseHeader(PacketStream data) {
                // Data shorter than header plus fixed body fields is rejected before anything is
                // read.
                if (data.Length < MinimumSize) {
                    return null;
                }
                var request = new ProtoRequest();

                // ヘッダーをパースする
                request.ParseHeader(data, 0);
                // The data must hold exactly one packet: a 50-byte stream whose header says 50
                // passes, one saying 48 fails.
                if (request.length != data.Length) {
                    return null;
                }
                return request;
            }

            /// <summary>
            /// ボディをパースする
            /// </summary>
            public static bool ParseBody(ProtoRequest request, PacketStream data, byte[] aeskey) {
                if (request.content == null) {
                    request.content = new PacketStream(0);
                }

                // 暗号化してなければそのまま直列化
                CryptoType cryptoType = request.GetCryptoType();
                // RSA and AES decrypt everything after the header, with aeskey used only for AES;
                // other types copy it unchanged. A null result from decryption fails the parse.
                if (cryptoType == CryptoType.RSA) {
                    if (Rsa.Instance.Decrypt(request.content, data.GetBuffer(), HeaderSize, (int)data.Length - HeaderSize) == null) {
                        return false;
                    }
                } else if (cryptoType == CryptoType.AES) {
                    if (Aes.Instance.Decrypt(aeskey, request.content, data.GetBuffer(), HeaderSize, (int)data.Length - HeaderSize) == null) {
                        return false;
                    }
                } else {
                    request.content.Write(data.GetBuffer(), HeaderSize, (int)data.Length - HeaderSize);
                }

                // ボディをパースする
                request.ParseBody(request.content, 0);
                return true;
            }

            /// <summary>
            /// 対象のオブジェクトをバイナリ化する
            /// </summary>
            public static bool Build(ProtoRequest request, PacketStream data, byte[] aeskey) {
                if (request.content == null) {
                    request.content = new PacketStream(0);
                }

                // SessionKeyなどのボディをバイナリ化する
                PacketStream source = request.content;
                // Fixed fields go first and the raw payload is appended after them, forming the
                // plaintext body.
                request.BuildBody(source, 0);

                if (data != null) {
                    source.Write(data.GetBuffer(), 0, (int)data.Length);
                }

                // 暗号化してなければそのままバイナリ化
                byte[] orgcontent = null;
                CryptoType cryptoType = request.GetCryptoType();
                if (cryptoType == CryptoType.RSA) {
                    // The whole plaintext body is encrypted, fixed fields included; with no
                    // crypto, an 8-byte field block plus a 20-byte payload gives orgcontent of 28
                    // bytes.
                    orgcontent = Rsa.Instance.Encrypt(source.GetBuffer(), 0, (int)source.Length);
                } else if (cryptoType == CryptoType.AES) {
                    orgcontent = Aes.Instance.Encrypt(aeskey, source.GetBuffer(), 0, (int)source.Length);
                } else {
                    orgcontent = source.ToArray();
                }

                // Content is reused: emptied, then refilled with header and encrypted body, so
                // afterwards it holds the full packet. A null from encryption returns false and
                // leaves the plain body in content.
                if (orgcontent != null) {
                    source.SetLength(0);

                    // パケットのLengthを確定する
                    request.length = (UInt32)(HeaderSize + orgcontent.Length);

                    // ヘッダーをバイナリ化する
                    request.BuildHeader(source, 0);

                    // ボディを追加する
                    source.Write(orgcontent, 0, orgcontent.Length);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 対象のオブジェクトをバイナリ化する
            /// </summary>
            public static bool Build<T>(ProtoRequest request, T data, byte[] aeskey, ProtoBuf.Meta.TypeModel serializer) where T : ProtoBuf.IExtensible {
                if (request.content == null) {
                    request.content = new PacketStream(0);
                }

                // SessionKeyなどのボディをバイナリ化する
                PacketStream source = request.content;
                request.BuildBody(source, 0);

                // パケットを書き込む
                if (data != null) {
                    // ProtoSerializer writes the message with a 4-byte length prefix; the
                    // remaining steps match the PacketStream overload.
                    ProtoSerializer.Serialize(source, data, serializer);
                }

                // 暗号化してなければそのままバイナリ化
                byte[] orgcontent = null;
                CryptoType cryptoType = request.GetCryptoType();
                if (cryptoType == CryptoType.RSA) {
                    orgcontent = Rsa.Instance.Encrypt(source.GetBuffer(), 0, (int)source.Length);
                } else if (cryptoType == CryptoType.AES) {
                    orgcontent = Aes.Instance.Encrypt(aeskey, source.GetBuffer(), 0, (int)source.Length);
                } else {
                    orgcontent = source.ToArray();
                }

                if (orgcontent != null) {
                    source.SetLength(0);

                    // パケットのLengthを確定する
                    request.length = (UInt32)(HeaderSize + orgcontent.Length);

                    // ヘッダーをバイナリ化する
                    request.BuildHeader(source, 0);

                    // ボディを追加する
                    source.Write(orgcontent, 0, orgcontent.Length);
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// レスポンスパケット
    /// </summary>
    public class ProtoResponse : ProtoPacketBase
    {
        /// <summary>
        /// Response header is 5 bytes and the fixed body fields 4, so the minimum packet is 9
        /// bytes.
        /// </summary>
        public const int HeaderSize = 4 + 1;      // Length:4 + Flag:1
        public const int BodyOffset = 4;          // Protocol:2 + Error:2
        public const int MinimumSize = HeaderSize + BodyOffset;

        public UInt32 length;     // パケットキャプチャ用通信量

        // Header
        ResultFlag flag;    // レスポンスフラグ

        // Body
        public UInt16 protocol;
        /// <summary>
        /// Any non-zero value makes IsError return true.
        /// </summary>
        public Int16 error;       // 応答エラー

        /// <summary>レスポンスエラーであるかを取得</summary>
        public bool IsError() {
            return error != 0;
        }

        /// <summary>暗号タイプを設定</summary>
        public void SetCryptoType(CryptoType type) { flag.SetCryptoType(type); }
        /// <summary>暗号タイプを取得</summary>
        public CryptoType GetCryptoType() { return flag.GetCryptoType(); }

        /// <summary>レスポンスフラグを取得する</summary>
        public ProtoResultFlag GetResultFlag() {
            // The struct is boxed into the interface, so the caller gets a copy; setting bits on
            // it leaves this response unchanged.
            return flag;
        }

        /// <summary>レスポンスフラグの取得</summary>
        public bool GetFlag(ProtoResultFlagType flagType) {
            // The flag type's value is used as a bit mask, not a bit number; a mask covering 0x03
            // touches the crypto type bits.
            return flag.GetBit((int)flagType);
        }
        /// <summary>レスポンスフラグのセット</summary>
        public void SetFlag(ProtoResultFlagType flagType) {
            flag.SetBit((int)flagType);
        }
        /// <summary>レスポンスフラグのクリア</summary>
        public void ClrFlag(ProtoResultFlagType flagType) {
            flag.ClrBit((int)flagType);
        }

        /// <summary>ヘッダーをシリアライズする</summary>
        public override void SerializeHeader(PacketArchive ar) {
            ar.Serialize(ref length);
            // Writes the flag struct's single byte, so the header is the length followed by one
            // flag byte.
            ar.Serialize(ref flag.value);
        }

        /// <summary>データの直列化処理を行う</summary>
        public override void Serialize(PacketArchive ar) {
            // Protocol then error make up the fixed body fields ahead of the payload.
            ar.Serialize(ref protocol);
            ar.Serialize(ref error);
        }

        /// <summary>オブジェクト領域(読み込み設定済み)</summary>
        public PacketStream GetObjectStream() {
            content.Position = BodyOffset;
            return content;
        }

        /// <summary>
        /// レスポンスフラグ
        /// </summary>
        struct ResultFlag : ProtoResultFlag
        {
            const int MaskCrypto = 0x03;

            /// <summary>
            /// The low two bits hold the crypto type; the other bits are set and cleared through
            /// masks.
            /// </summary>
            public byte value;

            /// <summary>フラグを取得する</summary>
            public bool GetFlag(ProtoResultFlagType flagType) {
                return GetBit((int)flagType);
            }
            /// <summary>暗号化フラグを取得する</summary>
            public CryptoType GetCryptoType() {
                return (CryptoType)(value & 0x03);
            }
            /// <summary>暗号化フラグを設定する</summary>
            public void SetCryptoType(CryptoType type) {
                // ORs the type into the low two bits without clearing them, so the result equals
                // the type only when those bits were 0, as in a new response.
                value |= (byte)((int)type & 0x03);
            }

            /// <summary>ビット値を取得する</summary>
            public bool GetBit(int mask) { return (value & mask) != 0; }
            /// <summary>ビット値を設定する</summary>
            public void SetBit(int mask) { value |= (byte)mask; }
            /// <summary>ビット値をクリアする</summary>
            public void ClrBit(int mask) { value &= (byte)~mask; }
        }

        /// <summary>
        /// レスポンス生成
        /// </summary>
        public static class Builder {
            /// <summary>
            /// データからリクエスト単位で解析する
            /// </summary>
            public static ProtoResponse Parse(PacketStream data, byte[] aeskey) {
                // Same flow as the request: a failure or exception ends with the response disposed
                // and null returned.
                var request = ParseHeader(data);
                if (request != null) {
                    try {
                        if (ParseBody(request, data, aeskey)) {
                            return request;
                        }
                    } catch (Exception) {
                    }
                    request.Dispose();
                }
                return null;
            }

            /// <summary>
            /// ヘッダだけがパースされた状態から解析する
            /// </summary>
            public static ProtoResponse ParseHeader(PacketStream data) {
                if (data.Length < MinimumSize) {
                    return null;
                }
                var request = new ProtoResponse();

                // ヘッダーをパースする
                request.ParseHeader(data, 0);
                // The header length must equal the data size exactly, as for requests.
                if (request.length != data.Length) {
                    return null;
                }

                return request;
            }

            /// <summary>
            /// ボディをパースする
            /// </summary>
            public static bool ParseBody(ProtoResponse response, PacketStream data, byte[] aeskey) {
                if (response.content == null) {
                    response.content = new PacketStream(0);
                }

                // 暗号化してなければそのまま直列化
                CryptoType cryptoType = response.GetCryptoType();
                // The encrypted part starts after the 5-byte response header.
                if (cryptoType == CryptoType.RSA) {
                    if (Rsa.Instance.Decrypt(response.content, data.GetBuffer(), HeaderSize, (int)data.Length - HeaderSize) == null) {
                        return false;
                    }
                } else if (cryptoType == CryptoType.AES) {
                    if (Aes.Instance.Decrypt(aeskey, response.content, data.GetBuffer(), HeaderSize, (int)data.Length - HeaderSize) == null) {
                        return false;
                    }
                } else {
                    response.content.Write(data.GetBuffer(), HeaderSize, (int)data.Length - HeaderSize);
                }

                // ボディをパースする
                response.ParseBody(response.content, 0);
                return true;
            }

            /// <summary>
            /// 対象のオブジェクトをバイナリ化する
            /// </summary>
            public static bool Build(ProtoResponse response, PacketStream data, byte[] aeskey) {
                if (response.content == null) {
                    response.content = new PacketStream(0);
                }

                // SessionKeyなどのボディをバイナリ化する
                response.BuildBody(response.content, 0);
                // Raw payload follows the fixed fields; BuildContent then encrypts this body and
                // frames it with the header.
                if (data != null) {
                    response.content.Write(data.GetBuffer(), 0, (int)data.Length);
                }
                return BuildContent(response, aeskey);
            }

            /// <summary>
            /// 対象のオブジェクトをバイナリ化する
            /// </summary>
            public static bool Build<T>(ProtoResponse response, T data, byte[] aeskey, ProtoBuf.Meta.TypeModel serializer) {

                // シリアル化してContentBodyに設定
                if (!BuildContentBody(response, data, serializer)) return false;

                // Runs the two public steps in order: write the plain body, then encrypt and frame
                // it.
                return BuildContent(response, aeskey);
            }

            /// <summary>
            /// bodyの対象のオブジェクトをバイナリ化して、bodyに設定する
            /// </summary>
            public static bool BuildContentBody<T>(ProtoResponse response, T data, ProtoBuf.Meta.TypeModel serializer) {
                if (response.content == null) {
                    response.content = new PacketStream(0);
                }

                // ResCodeなどのボディをバイナリ化する
                response.BuildBody(response.content, 0);
                if (data != null) {
                    // The payload is written after the protocol and error fields, with a 4-byte
                    // length prefix.
                    ProtoSerializer.Serialize(response.content, data, serializer);
                }

                return true;
            }

            /// <summary>
            /// contentBody内容を暗号化してレスポンスに設定
            /// lengthもビルドして確定させる
            /// </summary>
            public static bool BuildContent(ProtoResponse response, byte[] aeskey) {

                // Content must hold the plain body, fixed fields then payload, because it is
                // encrypted whole and then replaced by header plus ciphertext.
                PacketStream source = response.content;

                // 暗号化してなければそのままバイナリ化
                byte[] orgcontent = null;
                CryptoType cryptoType = response.GetCryptoType();
                if (cryptoType == CryptoType.RSA) {
                    orgcontent = Rsa.Instance.Encrypt(source.GetBuffer(), 0, (int)source.Length);
                } else if (cryptoType == CryptoType.AES) {
                    orgcontent = Aes.Instance.Encrypt(aeskey, source.GetBuffer(), 0, (int)source.Length);
                } else {
                    orgcontent = source.ToArray();
                }

                if (orgcontent != null) {
                    source.SetLength(0);

                    // パケットのLengthを確定する
                    response.length = (UInt32)(HeaderSize + orgcontent.Length);

                    // ヘッダーをバイナリ化する
                    response.BuildHeader(source, 0);

                    // ボディを追加する
                    source.Write(orgcontent, 0, orgcontent.Length);
                    return true;
                }

                return false;
            }
        }
    }
}

/*
 * Wraps protobuf-net to write or read one message with a Fixed32 length prefix, using the given
 * TypeModel or the static default serializer when none is passed. No exception leaves these
 * methods: serializing reports false or null, deserializing gives default(T).
 */
namespace ProtoNet {
    using System;

    /// <summary>
    /// ProtoBufのデータシリアライザー
    /// </summary>
    public static class ProtoSerializer
    {
        /// <summary>
        /// ProtoBufのシリアライズ
        /// </summary>
        public static byte[] Serialize<T>(T data, ProtoBuf.Meta.TypeModel serializer=null)
        {
            using (var writer = new PacketStream(0)) {
                // Null on failure; the array includes the 4-byte length prefix.
                if (Serialize<T>(writer, data, serializer)) {
                    return writer.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// ProtoBufのデシリアライズ
        /// </summary>
        public static T Deserialize<T>(byte[] data, ProtoBuf.Meta.TypeModel serializer=null)
        {
            using (var reader = new PacketStream(data, true)) {
                return ProtoSerializer.Deserialize<T>(reader, serializer);
            }
        }

        /// <summary>
        /// ProtoBufのシリアライズ
        /// </summary>
        public static bool Serialize<T>(PacketStream dest, T data, ProtoBuf.Meta.TypeModel serializer=null)
        {
            try {
                if (serializer != null) {
                    // Fixed32 puts a 4-byte length before the message, so a 10-byte message takes
                    // 14 bytes.
                    serializer.SerializeWithLengthPrefix(dest, data, typeof(T), ProtoBuf.PrefixStyle.Fixed32, 0);
                } else {
                    ProtoBuf.Serializer.SerializeWithLengthPrefix<T>(dest, data, ProtoBuf.PrefixStyle.Fixed32, 0);
                }
                return true;
            } catch (Exception) {
            }
            return false;
        }

        /// <summary>
        /// ProtoBufのデシリアライズ
        /// </summary>
        public static T Deserialize<T>(PacketStream data, ProtoBuf.Meta.TypeModel serializer=null)
        {
            try {
                // With no bytes left, or on any exception, default(T) is returned, which is null
                // for message classes.
                if (data.LengthAvailable > 0) {
                    if (serializer != null) {
                        return (T)serializer.DeserializeWithLengthPrefix(data, null, typeof(T), ProtoBuf.PrefixStyle.Fixed32, 0);
                    } else {
                        return ProtoBuf.Serializer.DeserializeWithLengthPrefix<T>(data, ProtoBuf.PrefixStyle.Fixed32, 0);
                    }
                }
            } catch (Exception) {
            }
            return default(T);
        }
    }
}

/*
 * Lets one serialization routine both read and write packets. PacketArchive declares a Serialize
 * overload per field type that takes a ref argument. PacketReader fills that argument from a
 * PacketStream, and PacketWriter copies it out to the stream. A PacketBuilder subclass writes
 * SerializeHeader and Serialize once. Parse/Build and their header and body variants wrap the
 * stream in a reader or writer at a given offset and run those methods. Variable-length fields
 * (strings, byte arrays, BytePtr, ulong arrays) carry a 7-bit varint length prefix. Fixed
 * primitives are little-endian, as written by PacketStream.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace ProtoNet
{
    // classes for byte stream read and write
    public abstract class PacketArchive
    {
        /// <summary>
        /// Shared by every Serialize call on this archive. Each call advances the stream's
        /// Position, so fields must be serialized in the same order on both sides.
        /// </summary>
        protected readonly PacketStream stream;

        public PacketArchive(PacketStream stream, int offset = 0)
        {
            this.stream = stream;
            // Setting the position here means a header and body built with the same offset start
            // at the same byte.
            stream.Position = offset;
        }

        public int Length { get { return (int)stream.Length; } }
        public int Position { get { return (int)stream.Position; } set { stream.Position = value; } }
        public PacketStream Stream { get { return stream; } }
        public abstract bool IsReader { get; }
        public abstract bool IsWriter { get; }

        /// <summary>
        /// Every serialize method returns the archive itself, so field calls can be chained.
        /// </summary>
        public abstract PacketArchive Skip(int count);

        public abstract PacketArchive SerializeByte(ref int v);
        public abstract PacketArchive SerializeSByte(ref int v);
        public abstract PacketArchive SerializeShort(ref int v);
        public abstract PacketArchive SerializeUShort(ref int v);
        public abstract PacketArchive SerializeArray(ulong[] v, int len);
        public abstract PacketArchive SerializeArray(List<ulong> v);

        public abstract PacketArchive Serialize(ref bool v);
        public abstract PacketArchive Serialize(ref char v);
        public abstract PacketArchive Serialize(ref byte v);
        public abstract PacketArchive Serialize(ref sbyte v);
        public abstract PacketArchive Serialize(ref short v);
        public abstract PacketArchive Serialize(ref ushort v);
        public abstract PacketArchive Serialize(ref int v);
        public abstract PacketArchive Serialize(ref uint v);
        public abstract PacketArchive Serialize(ref long v);
        public abstract PacketArchive Serialize(ref ulong v);
        public abstract PacketArchive Serialize(ref string v);
        public abstract PacketArchive Serialize(ref string v, Encoding encoding);
        public abstract PacketArchive Serialize(ref byte[] v);
        public abstract PacketArchive Serialize(ref byte[] v, int length);
        public abstract PacketArchive Serialize(ref BytePtr v);
    }

    public class PacketReader : PacketArchive
    {
        public PacketReader(PacketStream stream, int offset = 0) : base(stream, offset) { }

        public override bool IsReader { get { return true; } }
        public override bool IsWriter { get { return false; } }

        public override PacketArchive Skip(int count) { stream.ReadSkip(count); return this; }

        /// <summary>
        /// The int variants move a narrower wire value. Reading widens it: an sbyte 0xFF becomes
        /// -1, and a ushort 0xFFFF becomes 65535.
        /// </summary>
        public override PacketArchive SerializeByte(ref int v) { byte _v = 0; Serialize(ref _v); v = (int)_v; return this; }
        public override PacketArchive SerializeSByte(ref int v) { sbyte _v = 0; Serialize(ref _v); v = (int)_v; return this; }
        public override PacketArchive SerializeShort(ref int v) { short _v = 0; Serialize(ref _v); v = (int)_v; return this; }
        public override PacketArchive SerializeUShort(ref int v) { ushort _v = 0; Serialize(ref _v); v = (int)_v; return this; }

        /// <summary>
        /// Reads at most len items even if the packet announces more. The surplus elements are
        /// read and discarded, so the stream ends after the array.
        /// </summary>
        public override PacketArchive SerializeArray(ulong[] v, int len)
        {
            // The count prefix is not checked against the remaining bytes. Each ReadUInt64 throws
            // EndOfStreamException on its own if the data runs out.
            int count = Read7BitEncodedInt();
            len = Math.Min(len, count);
            for (int i = 0; i < len; ++i)
                v[i] = stream.ReadUInt64();
            for (int i = len; i < count; ++i)
                stream.ReadUInt64();
            return this;
        }
        public override PacketArchive SerializeArray(List<ulong> v)
        {
            // Appends to the caller's list without clearing it, so existing items stay in front of
            // the read ones.
            int len = Read7BitEncodedInt();
            for (int i = 0; i < len; ++i)
                v.Add(stream.ReadUInt64());
            return this;
        }

        /// <summary>
        /// Any non-zero byte reads as true. The writer only ever produces 0 or 1.
        /// </summary>
        public override PacketArchive Serialize(ref bool v) { byte _v = 0; Serialize(ref _v); v = (_v == 0) ? false : true; return this; }
        public override PacketArchive Serialize(ref char v) { v = stream.ReadChar(); return this; }
        public override PacketArchive Serialize(ref byte v) { v = stream.ReadUInt8(); return this; }
        public override PacketArchive Serialize(ref sbyte v) { v = stream.ReadInt8(); return this; }
        public override PacketArchive Serialize(ref short v) { v = stream.ReadInt16(); return this; }
        public override PacketArchive Serialize(ref ushort v) { v = stream.ReadUInt16(); return this; }
        public override PacketArchive Serialize(ref int v) { v = stream.ReadInt32(); return this; }
        public override PacketArchive Serialize(ref uint v) { v = stream.ReadUInt32(); return this; }
        public override PacketArchive Serialize(ref long v) { v = stream.ReadInt64(); return this; }
        public override PacketArchive Serialize(ref ulong v) { v = stream.ReadUInt64(); return this; }
        public override PacketArchive Serialize(ref string v) { return Serialize(ref v, Encoding.UTF8); }
        public override PacketArchive Serialize(ref string v, Encoding encoding)
        {
            // An empty string and a null string are both written as length 0, so after a round
            // trip null comes back as "".
            int length = ReadLength();
            byte[] decoder = new byte[length];
            stream.ReadBytes(decoder, 0, length);
            v = encoding.GetString(decoder);
            return this;
        }
        public override PacketArchive Serialize(ref byte[] v)
        {
            int length = ReadLength();
            // A caller-supplied array is reused as-is. If it is shorter than the prefixed length,
            // ReadBytes throws ArgumentException instead of reallocating.
            if (v == null)
                v = new byte[length];
            stream.ReadBytes(v, 0, length);
            return this;
        }
        public override PacketArchive Serialize(ref byte[] v, int length)
        {
            if (v == null)
                v = new byte[length];
            stream.ReadBytes(v, 0, length);
            return this;
        }
        /// <summary>
        /// No copy is made. The BytePtr points into the stream's current array at the current
        /// position, and then the stream skips past those bytes.
        /// </summary>
        public override PacketArchive Serialize(ref BytePtr v)
        {
            int length = ReadLength();
            v = new BytePtr(stream.GetBuffer(), (int)stream.Position, length);
            stream.ReadSkip(length);
            return this;
        }

        /// <summary>
        /// Checking the prefix against LengthAvailable means a corrupt or oversized length fails
        /// with EndOfStreamException before any array is allocated.
        /// </summary>
        private int ReadLength()
        {
            int length = Read7BitEncodedInt();
            if (length < 0 || length > stream.LengthAvailable)
                ThrowError.EndOfFile();
            return length;
        }

        /// <summary>
        /// Each byte gives 7 low bits, least significant group first, and the high bit marks that
        /// more bytes follow. Example: bytes 0xAC 0x02 give 44 + (2 &lt;&lt; 7) = 300.
        /// </summary>
        protected Int32 Read7BitEncodedInt()
        {
            UInt32 result = 0u;
            int shift = 0;
            // An Int32 needs at most 5 groups (shift 0 through 28). A fifth byte with its high bit
            // still set ends the loop and throws FormatException.
            while (shift != 35)
            {
                byte b = stream.ReadUInt8();
                result |= ((UInt32)b & 127u) << shift;
                shift += 7;
                if ((b & 128u) == 0u)
                {
                    return (Int32)result;
                }
            }
            throw new System.FormatException("Format_Bad7BitInt32");
        }
    }

    public class PacketWriter : PacketArchive
    {
        public PacketWriter(PacketStream stream, int offset = 0) : base(stream, offset) { }

        public override bool IsReader { get { return false; } }
        public override bool IsWriter { get { return true; } }

        public override PacketArchive Skip(int count) { stream.WriteSkip(count); return this; }

        /// <summary>
        /// Writing narrows by a plain cast, so out-of-range values wrap. For example, SerializeByte
        /// with 300 writes 44.
        /// </summary>
        public override PacketArchive SerializeByte(ref int v) { byte _v = (byte)v; Serialize(ref _v); return this; }
        public override PacketArchive SerializeSByte(ref int v) { sbyte _v = (sbyte)v; Serialize(ref _v); return this; }
        public override PacketArchive SerializeShort(ref int v) { short _v = (short)v; Serialize(ref _v); return this; }
        public override PacketArchive SerializeUShort(ref int v) { ushort _v = (ushort)v; Serialize(ref _v); return this; }

        public override PacketArchive SerializeArray(ulong[] v, int len)
        {
            // Writes len, not the array's length, so only the first len elements go out. The
            // reader's len cap is applied separately on its side.
            Write7BitEncodedInt(len);
            for (int i = 0; i < len; ++i)
                stream.Write(v[i]);
            return this;
        }
        public override PacketArchive SerializeArray(List<ulong> v)
        {
            Int32 cnt = v.Count;
            Write7BitEncodedInt(cnt);
            for (int i = 0; i < cnt; ++i)
                stream.Write(v[i]);
            return this;
        }

        public override PacketArchive Serialize(ref bool v) { byte _v = (byte)(!v ? 0 : 1); Serialize(ref _v); return this; }
        public override PacketArchive Serialize(ref char v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref byte v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref sbyte v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref short v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref ushort v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref int v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref uint v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref long v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref ulong v) { stream.Write(v); return this; }
        public override PacketArchive Serialize(ref string v) { return Serialize(ref v, Encoding.UTF8); }
        public override PacketArchive Serialize(ref string v, Encoding encoding)
        {
            // Both null and empty strings write the single byte 0 and no payload.
            if (!string.IsNullOrEmpty(v))
            {
                byte[] encoder = encoding.GetBytes(v);
                Write7BitEncodedInt(encoder.Length);
                stream.WriteBytes(encoder, 0, encoder.Length);
            }
            else
            {
                Write7BitEncodedInt(0);
            }
            return this;
        }
        public override PacketArchive Serialize(ref byte[] v)
        {
            // The byte count is written as a prefix, so the reader's Serialize(ref byte[]) can
            // size its buffer from it.
            Write7BitEncodedInt(v.Length);
            stream.WriteBytes(v, 0, v.Length);
            return this;
        }
        /// <summary>
        /// No length prefix is written. The reader must call the matching fixed-length overload
        /// with the same length.
        /// </summary>
        public override PacketArchive Serialize(ref byte[] v, int length)
        {
            stream.WriteBytes(v, 0, length);
            return this;
        }
        public override PacketArchive Serialize(ref BytePtr v)
        {
            // Writes count as the prefix, then the bytes from buffer[offset] through
            // buffer[offset+count-1].
            Write7BitEncodedInt(v.count);
            stream.WriteBytes(v.buffer, v.offset, v.count);
            return this;
        }

        /// <summary>
        /// The value is treated as unsigned, so negative lengths take all 5 bytes. Example: 300
        /// writes 0xAC (the low 7 bits, 44, plus the continuation bit) and then 0x02.
        /// </summary>
        protected void Write7BitEncodedInt(Int32 value)
        {
            UInt32 v = (UInt32)value;
            while (v >= 128u)
            {
                stream.Write((byte)(v | 128u));
                v >>= 7;
            }
            stream.Write((byte)v);
        }
    }

    /// <summary>
    /// Base for packet types. A subclass lists its fields once in SerializeHeader and Serialize,
    /// and that code serves for both parsing and building.
    /// </summary>
    public abstract class PacketBuilder
    {
        public abstract void SerializeHeader(PacketArchive ar);

        public abstract void Serialize(PacketArchive ar);

        protected PacketBuilder() { }

#region parse and serialize packet
        public void Parse(PacketStream stream, int offset = 0)
        {
            // One reader serves header and body, so the body is read from where the header ended.
            PacketReader reader = new PacketReader(stream, offset);
            SerializeHeader(reader);
            Serialize(reader);
        }

        public void ParseHeader(PacketStream stream, int offset = 0)
        {
            PacketReader reader = new PacketReader(stream, offset);
            SerializeHeader(reader);
        }

        public void ParseBody(PacketStream stream, int offset = 0)
        {
            // Starts reading at the given offset with no header step, so the offset must point at
            // the first body byte.
            PacketReader reader = new PacketReader(stream, offset);
            Serialize(reader);
        }

        public void Build(PacketStream stream, int offset = 0)
        {
            // As with Parse, the body is written directly after the header through the same
            // writer.
            PacketWriter writer = new PacketWriter(stream, offset);
            SerializeHeader(writer);
            Serialize(writer);
        }

        public void BuildHeader(PacketStream stream, int offset = 0)
        {
            PacketWriter writer = new PacketWriter(stream, offset);
            SerializeHeader(writer);
        }

        public void BuildBody(PacketStream stream, int offset = 0)
        {
            PacketWriter writer = new PacketWriter(stream, offset);
            Serialize(writer);
        }
    }

#endregion
}

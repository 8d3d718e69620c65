/*
 * Supplies the in-memory byte buffer that the packet archives read and write. PacketStream is a
 * Stream over one byte array with its own position, length and capacity. Its Write overloads store
 * primitives little-endian and grow the array as needed. The matching Read methods decode the same
 * layout and throw EndOfStreamException when too few bytes remain. Streams built from a caller's
 * array are fixed-size and share that array. BytePtr is a view of a slice of an array, and
 * ThrowError holds the exception helpers used by both.
 */
using System;
using System.IO;

namespace ProtoNet
{
    /// <summary>
    /// A view of count bytes starting at offset in buffer. Creating one copies nothing, and changes
    /// to the array show through the view.
    /// </summary>
    public struct BytePtr
    {
        public readonly byte[] buffer;
        public readonly int offset;
        public readonly int count;

        public BytePtr(byte[] buffer, int offset = 0)
        {
            this.buffer = buffer;
            this.offset = offset;
            // The two-argument form covers everything from offset to the end of the array. For
            // example, a 10-byte array with offset 4 gives count 6.
            this.count = buffer.Length - offset;
        }
        public BytePtr(byte[] buffer, int offset, int count)
        {
            this.buffer = buffer;
            this.offset = offset;
            this.count = count;
        }
        /// <summary>
        /// Gives an independent copy of just the viewed bytes.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] bytes = new byte[this.count];
            Buffer.BlockCopy(this.buffer, this.offset, bytes, 0, this.count);
            return bytes;
        }
    }

    public class PacketStream : Stream
    {
        private const int MaxCapacity = int.MaxValue;
        private const int MinCapacity = 64;

        /// <summary>
        /// The array stays shared with the caller when it was passed to a constructor. Growth swaps
        /// in a new array, so GetBuffer results taken earlier then refer to the old one.
        /// </summary>
        private byte[] _buffer;
        private int _position;
        private int _length;
        private int _capacity;
        /// <summary>
        /// True only for the capacity constructor. Streams built over a caller's array cannot grow
        /// past that array's size.
        /// </summary>
        private bool _expandable;
        private bool _writable;
        private bool _isOpen;

        public PacketStream(int capacity = 0)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException("capacity", "ArgumentOutOfRange_NegativeCapacity");

            // With the default capacity of 0 this is an empty array. The first write grows it to
            // at least MinCapacity.
            _buffer = new byte[capacity];
            _capacity = capacity;
            _expandable = true;
            _writable = true;
            _isOpen = true;
        }

        public PacketStream(byte[] buffer, bool writable = true)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer", "ArgumentNull_Buffer");
            }
            _buffer = buffer;
            _position = 0;
            // All of the supplied bytes count as content and are readable at once.
            _length = _capacity = buffer.Length;
            _writable = writable;
            _expandable = false;
            _isOpen = true;
        }

        public PacketStream(byte[] buffer, int count, bool writable = true)
        {
            // Only the first count bytes of the array are used as content and capacity, even if
            // the array is longer.
            ThrowError.EnsureBuffer(buffer, 0, count);
            _buffer = buffer;
            _position = 0;
            _length = _capacity = count;
            _writable = writable;
            _expandable = false;
            _isOpen = true;
        }

        /// <summary>
        /// Clears the open, writable and expandable flags, so CanRead, CanSeek and CanWrite report
        /// false and later writes throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    _isOpen = false;
                    _writable = false;
                    _expandable = false;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

#region implement System.IO.Stream
        // ======================================================================
        // System.IO.Stream implement
        // ======================================================================
        public override bool CanRead { get { return _isOpen; } }
        public override bool CanSeek { get { return _isOpen; } }
        public override bool CanWrite { get { return _writable; } }

        public override void Flush() { }

        public override long Length { get { return _length; } }
        /// <summary>
        /// Shrinking keeps the array and only pulls in Length, moving Position back if it is now
        /// past the end. Growing goes through the same doubling rule that writes use.
        /// </summary>
        public override void SetLength(long value)
        {
            if (value < 0L || value > int.MaxValue)
                throw new ArgumentOutOfRangeException("value", "ArgumentOutOfRange_StreamLength");
            EnsureWriteable();
            int num = (int)value;
            ResizeCapacity(num, num);
            if (_position > num)
                _position = num;
        }

        public override long Position
        {
            get { return _position; }
            set
            {
                // Position may be set past Length, unlike Seek. The next write zero-fills the gap,
                // and the next read throws.
                if (value < 0L || value > int.MaxValue)
                    throw new ArgumentOutOfRangeException("value", "ArgumentOutOfRange_NeedNonNegNum");
                _position = (int)value;
            }
        }

        public override long Seek(long offset, SeekOrigin loc)
        {
            if (offset > int.MaxValue)
                throw new ArgumentOutOfRangeException("offset", "ArgumentOutOfRange_StreamLength");

            switch (loc)
            {
                case SeekOrigin.Begin:
                    // Each origin only accepts targets from 0 to Length inclusive. Out-of-range
                    // targets throw IOException whatever the direction.
                    if (offset < 0L || offset > _length)
                        throw new IOException("IO.IO_SeekBeforeBegin");
                    _position = (int)offset;
                    break;
                case SeekOrigin.Current:
                    int num = _position + (int)offset;
                    if (num < 0 || num > _length)
                        throw new IOException("IO.IO_SeekBeforeBegin");
                    _position = num;
                    break;
                case SeekOrigin.End:
                    int num2 = _length + (int)offset;
                    if (num2 < 0 || num2 > _length)
                        throw new IOException("IO.IO_SeekBeforeBegin");
                    _position = num2;
                    break;
                default:
                    throw new ArgumentException("Argument_InvalidSeekOrigin");
            }
            return (long)_position;
        }

    // ======================================================================
    // Capacity
    // ======================================================================
        public virtual int Capacity
        {
            get { return _capacity; }
            set
            {
                // Growing only: values at or below the current length are ignored, and a fixed
                // buffer never changes: asking it to grow throws.
                if (value <= _length)
                    return;
                if (!_expandable && value != Capacity)
                    ThrowError.StreamNotExpandable();

                // The new array is copied only up to Length, so bytes between Length and the old
                // capacity are not carried over.
                if (_expandable && value != _capacity)
                {
                    if (value > 0)
                    {
                        byte[] dest = new byte[value];
                        if (_length > 0)
                        {
                            Buffer.BlockCopy(_buffer, 0, dest, 0, _length);
                        }
                        _buffer = dest;
                    }
                    else
                    {
                        _buffer = null;
                    }
                    _capacity = value;
                }
            }
        }

        /// <summary>
        /// Sets Length to value, growing the array if needed, and returns true when a new array was
        /// allocated. mustZero is the write position: when it is past the old Length, the gap is
        /// zeroed so old bytes do not reappear as content.
        /// </summary>
        private bool ResizeCapacity(int value, int mustZero)
        {
            if (value < 0)
                throw new IOException("IO.IO_StreamTooLong");

            // The new capacity is the largest of value, 64 and twice the old capacity. Example:
            // capacity 64 and value 70 grow it to 128, and capacity 0 and value 4 grow it to 64.
            if (value > _capacity)
            {
                int num = value;
                if (num < PacketStream.MinCapacity)
                    num = PacketStream.MinCapacity;
                if (num < _capacity * 2)
                    num = _capacity * 2;
                this.Capacity = num;
                // No clearing is needed on this path, because a freshly allocated array is already
                // zero.
                _length = value;
                return true;
            }

            if (mustZero > _length)
                Array.Clear(_buffer, _length, value - _length);
            _length = value;
            return false;
        }

        /// <summary>
        /// Returns the backing array itself. Only the first Length bytes are content, and the array
        /// is replaced whenever capacity grows.
        /// </summary>
        public virtual byte[] GetBuffer() { return _buffer; }

        public virtual byte[] ToArray()
        {
            byte[] dest = new byte[_length];
            Buffer.BlockCopy(_buffer, 0, dest, 0, _length);
            return dest;
        }

        /// <summary>
        /// Bounds are not checked against Length, so bytes past Length can be copied if offset and
        /// count allow.
        /// </summary>
        public virtual byte[] ToArray(int offset, int count)
        {
            byte[] dest = new byte[count];
            Buffer.BlockCopy(_buffer, offset, dest, 0, count);
            return dest;
        }

        public virtual void WriteTo(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream", "ArgumentNull_Stream");
            stream.Write(_buffer, 0, _length);
        }
#endregion

#region check readable & writeable
        // ======================================================================
        // Readable & Writeable
        // ======================================================================
        private void EnsureWriteable()
        {
            if (!_writable)
                ThrowError.WriteNotSupported();
        }

        /// <summary>
        /// Used by the fixed-size primitive writers to make room for size bytes at Position before
        /// they index the array directly.
        /// </summary>
        private void EnsureWriteable(int size)
        {
            if (!_writable)
                ThrowError.WriteNotSupported();

            int num = _position + size;
            if (num >= _length)
                ResizeCapacity(num, _position);
        }

        private void EnsureReadable(int size)
        {
            if (_position + size > _length)
                ThrowError.EndOfFile();
        }
#endregion

#region write bytes
        // ======================================================================
        // Write bytes
        // ======================================================================
        public override void Write(byte[] buffer, int offset, int count) { WriteBytes(buffer, offset, count); }
        public void WriteBytes(byte[] buffer, int offset, int count)
        {
            ThrowError.EnsureBuffer(buffer, offset, count);
            EnsureWriteable();
            // Writing past the end extends Length. On a stream that cannot expand, Capacity
            // throws before Length changes, so nothing is written.
            int desSize = _position + count;
            if (desSize > _length)
                ResizeCapacity(desSize, _position);

            // Up to 8 bytes from another array are copied in a loop running from the last byte
            // back to the first. Larger copies, and any copy from this stream's own array, use
            // Buffer.BlockCopy.
            if (count <= 8 && buffer != _buffer)
            {
                while (--count >= 0) // Write fast for small array
                    _buffer[_position + count] = buffer[offset + count];
            }
            else
            {
                Buffer.BlockCopy(buffer, offset, _buffer, _position, count);
            }
            // Position ends just after the written bytes. If that is short of Length, the bytes
            // after it are left as they were.
            _position = desSize;
        }

        /// <summary>
        /// Grows by one byte only when Position is at or past Length. Otherwise it overwrites the
        /// byte in place.
        /// </summary>
        public override void WriteByte(byte value)
        {
            EnsureWriteable();
            if (_position >= _length)
            {
                ResizeCapacity(_position + 1, _position);
            }
            _buffer[_position++] = value;
        }

        public void WriteSkip(int count)
        {
            // Reserves count bytes without writing them, growing Length if needed. Example:
            // reserving space for a length that will be filled in afterwards through Position.
            EnsureWriteable(count);
            _position += count;
        }
#endregion

#region read bytes
        // ======================================================================
        // Read bytes
        // ======================================================================
        public int LengthAvailable { get { return _length - _position; } }

        /// <summary>
        /// Stream-style read: clamps to the bytes available and returns how many were copied, or 0
        /// at the end. ReadBytes throws instead.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            ThrowError.EnsureBuffer(buffer, offset, count);
            int available = _length - _position;
            if (available < count)
                count = available;

            if (count <= 8)
            {
                for (int i = count; --i >= 0;) // <= 8 bytes array
                    buffer[offset + i] = _buffer[_position + i];
            }
            else
            {
                Buffer.BlockCopy(_buffer, _position, buffer, offset, count);
            }
            _position += count;
            return count;
        }

        public int ReadBytes(byte[] buffer, int offset, int count)
        {
            ThrowError.EnsureBuffer(buffer, offset, count);
            // Throws EndOfStreamException when fewer than count bytes remain, and copies nothing
            // in that case.
            EnsureReadable(count);
            if (count <= 8)
            {
                for (int i = count; --i >= 0;) // <= 8 bytes array
                    buffer[offset + i] = _buffer[_position + i];
            }
            else
            {
                Buffer.BlockCopy(_buffer, _position, buffer, offset, count);
            }
            _position += count;
            return count;
        }

        public override int ReadByte()
        {
            // Follows the Stream contract of returning -1 at the end. ReadUInt8 throws in the same
            // situation.
            if (_position >= _length) return -1;
            return _buffer[_position++];
        }

        public void ReadSkip(int count)
        {
            EnsureReadable(count);
            _position += count;
        }
#endregion

#region Write Primtive Type
        // ======================================================================
        // Write Primtive Type
        // ======================================================================
        public void Write(byte value) { WriteByte(value); }
        public void Write(sbyte value) { WriteByte((byte)value); }

        public void Write(ushort value) { Write((short)value); }
        /// <summary>
        /// Little-endian: low byte first. Example: 0x1234 is stored as 0x34 then 0x12. The unsigned
        /// and char overloads reuse this layout through casts.
        /// </summary>
        public void Write(short value)
        {
            EnsureWriteable(sizeof(short));
            _buffer[_position++] = (byte)value;
            _buffer[_position++] = (byte)(value >> 8);
        }
        public void Write(uint value) { Write((int)value); }
        /// <summary>
        /// Example: 0x01020304 is stored as 04 03 02 01.
        /// </summary>
        public void Write(int value)
        {
            EnsureWriteable(sizeof(int));
            _buffer[_position++] = (byte)value;
            _buffer[_position++] = (byte)(value >> 8);
            _buffer[_position++] = (byte)(value >> 16);
            _buffer[_position++] = (byte)(value >> 24);
        }

        public void Write(ulong value) { Write((long)value); } 
        public void Write(long value)
        {
            EnsureWriteable(sizeof(long));
            _buffer[_position++] = (byte)value;
            _buffer[_position++] = (byte)(value >> 8);
            _buffer[_position++] = (byte)(value >> 16);
            _buffer[_position++] = (byte)(value >> 24);
            _buffer[_position++] = (byte)(value >> 32);
            _buffer[_position++] = (byte)(value >> 40);
            _buffer[_position++] = (byte)(value >> 48);
            _buffer[_position++] = (byte)(value >> 56);
        }

        public void Write(char value) { Write((short)value); }
        /// <summary>
        /// The float's bytes are reinterpreted as an int in machine order and then written low byte
        /// first. ReadSingle reverses both steps.
        /// </summary>
        public void Write(float value) { Write(BitConverter.ToInt32(BitConverter.GetBytes(value), 0)); }
        public void Write(double value) { Write(BitConverter.DoubleToInt64Bits(value)); }
#endregion

#region Read Primtive Type
        // ======================================================================
        // Read Primtive Type
        // ======================================================================
        public sbyte ReadInt8()
        {
            return (sbyte)ReadUInt8();
        }
        public byte ReadUInt8()
        {
            EnsureReadable(sizeof(byte));
            return _buffer[_position++];
        }

        public ushort ReadUInt16()
        {
            return (ushort)ReadInt16();
        }
        public short ReadInt16()
        {
            EnsureReadable(sizeof(short));
            // The left operand is evaluated first, so the byte read first becomes the low byte.
            return (short)(_buffer[_position++] | _buffer[_position++] << 8);
        }

        public uint ReadUInt32()
        {
            return (uint)ReadInt32();
        }
        public int ReadInt32()
        {
            EnsureReadable(sizeof(int));
            return _buffer[_position++] | _buffer[_position++] << 8 | _buffer[_position++] << 16 | _buffer[_position++] << 24;
        }

        public ulong ReadUInt64()
        {
            EnsureReadable(sizeof(long));
            // Each half is assembled as a uint. The top byte is cast before shifting by 24 so that
            // bit 31 does not sign-extend when combined with the other half.
            uint lo = (uint)(_buffer[_position++] | _buffer[_position++] << 8 | _buffer[_position++] << 0x10) | ((uint)_buffer[_position++] << 24);
            uint hi = (uint)(_buffer[_position++] | _buffer[_position++] << 8 | _buffer[_position++] << 0x10) | ((uint)_buffer[_position++] << 24);
            return (ulong)hi << 32 | lo;
        }
        public long ReadInt64()
        {
            return (long)ReadUInt64();
        }

        public char ReadChar()
        {
            return (char)ReadInt16();
        }
        public float ReadSingle()
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(ReadInt32()), 0);
        }
        public double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadInt64());
        }
#endregion
    }

    /// <summary>
    /// Each helper throws unconditionally, so a call marks a failure point. EnsureBuffer only
    /// throws when the buffer is null or offset and count fall outside it.
    /// </summary>
    static class ThrowError
    {
        internal static void EnsureBuffer(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer", "ArgumentNull_Buffer");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", "ArgumentOutOfRange_NeedNonNegNum");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "ArgumentOutOfRange_NeedNonNegNum");
            }
            if ((buffer.Length - offset) < count)
            {
                throw new ArgumentException("Argument_InvalidOffLen");
            }
        }

        internal static void EndOfFile()
        {
            throw new System.IO.EndOfStreamException("IO.EOF_ReadBeyondEOF");
        }
        internal static void FileNotOpen()
        {
            throw new ObjectDisposedException(null, "ObjectDisposed_FileClosed");
        }
        internal static void StreamIsClosed()
        {
            throw new ObjectDisposedException(null, "ObjectDisposed_StreamClosed");
        }
        internal static void StreamNotExpandable()
        {
            throw new NotSupportedException("NotSupported_MemStreamNotExpandable");
        }
        internal static void SeekNotSupported()
        {
            throw new NotSupportedException("NotSupported_UnseekableStream");
        }
        internal static void WriteNotSupported()
        {
            throw new NotSupportedException("NotSupported_UnwritableStream");
        }

        internal static void WriterClosed()
        {
            throw new ObjectDisposedException(null, "ObjectDisposed_WriterClosed");
        }
        internal static void ReadNotSupported()
        {
            throw new NotSupportedException("NotSupported_UnreadableStream");
        }
        internal static void ReaderClosed()
        {
            throw new ObjectDisposedException(null, "ObjectDisposed_ReaderClosed");
        }
    }
}

// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// Packs outgoing messages and cuts the incoming stream of one connection into messages,
    /// following the host's delimiter type and the creator's compression.
    /// </summary>
    internal class CMessageFramer
    {
        private readonly DelimiterType delimiterType;
        private readonly byte[] delimiter;
        private readonly int messageBufferSize;
        private readonly CompressionType compressionType;

        // Bytes read and not yet cut into messages.
        private byte[] pending = new byte[0];
        private int pendingCount;

        // With the size header: whether the connection's first bytes were not the delimiter
        // (messages ended by a zero byte, see DelimiterType.ExplicitMessageSize).
        private bool? zeroEnded;

        public CMessageFramer(DelimiterType delimiterType, byte[] delimiter, int messageBufferSize, CompressionType compressionType)
        {
            this.delimiterType = delimiterType;
            this.delimiter = delimiter ?? new byte[0];
            this.messageBufferSize = messageBufferSize;
            this.compressionType = compressionType;
        }

        /// <summary>
        /// The bytes to write for one message.
        /// </summary>
        public byte[] Pack(byte[] message)
        {
            byte[] data = this.compressionType == CompressionType.GZip ? Compress(message) : message;
            byte[] packet;

            switch (this.delimiterType)
            {
                case DelimiterType.MessageTail:
                    packet = new byte[data.Length + this.delimiter.Length];
                    Buffer.BlockCopy(data, 0, packet, 0, data.Length);
                    Buffer.BlockCopy(this.delimiter, 0, packet, data.Length, this.delimiter.Length);
                    break;

                case DelimiterType.ExplicitMessageSize when this.zeroEnded == true:
                    packet = new byte[data.Length + 1];
                    Buffer.BlockCopy(data, 0, packet, 0, data.Length);
                    break;

                case DelimiterType.ExplicitMessageSize:
                    int headerSize = this.delimiter.Length + 3;
                    packet = new byte[headerSize + data.Length];
                    Buffer.BlockCopy(this.delimiter, 0, packet, 0, this.delimiter.Length);
                    packet[this.delimiter.Length] = (byte)((packet.Length >> 16) & 0xFF);
                    packet[this.delimiter.Length + 1] = (byte)((packet.Length >> 8) & 0xFF);
                    packet[this.delimiter.Length + 2] = (byte)(packet.Length & 0xFF);
                    Buffer.BlockCopy(data, 0, packet, headerSize, data.Length);
                    break;

                default:
                    packet = data;
                    break;
            }

            return packet;
        }

        /// <summary>
        /// Adds count bytes read from the stream and puts every complete message in messages. A
        /// framing error drops the bytes not yet cut and is returned (the messages cut before it
        /// are kept).
        /// </summary>
        public Exception Add(byte[] buffer, int count, List<byte[]> messages)
        {
            if (this.pending.Length < this.pendingCount + count)
            {
                Array.Resize(ref this.pending, Math.Max(this.pendingCount + count, this.pending.Length * 2));
            }
            Buffer.BlockCopy(buffer, 0, this.pending, this.pendingCount, count);
            this.pendingCount += count;

            try
            {
                switch (this.delimiterType)
                {
                    case DelimiterType.MessageTail:
                        this.CutAtDelimiter(messages);
                        break;

                    case DelimiterType.ExplicitMessageSize:
                        this.zeroEnded = this.zeroEnded ?? this.pending[0] != this.delimiter[0];
                        if (this.zeroEnded == true) this.CutAtZero(messages); else this.CutAtSize(messages);
                        break;

                    default:
                        messages.Add(this.Take(0, this.pendingCount, this.pendingCount));
                        break;
                }
            }
            catch (Exception ex)
            {
                this.pendingCount = 0;
                return ex;
            }

            return null;
        }

        private void CutAtDelimiter(List<byte[]> messages)
        {
            while (true)
            {
                int index = this.IndexOfDelimiter();
                if (index < 0)
                {
                    if (this.pendingCount > this.messageBufferSize)
                    {
                        throw new MessageLengthException("Message length is greater than Host maximum message length.");
                    }
                    return;
                }
                messages.Add(this.Take(0, index, index + this.delimiter.Length));
            }
        }

        private void CutAtSize(List<byte[]> messages)
        {
            int headerSize = this.delimiter.Length + 3;

            while (this.pendingCount >= headerSize)
            {
                for (int i = 0; i < this.delimiter.Length; i++)
                {
                    if (this.pending[i] != this.delimiter[i])
                    {
                        throw new BadDelimiterException("Message delimiter is different from Host delimiter.");
                    }
                }

                int messageSize = (this.pending[this.delimiter.Length] << 16) + (this.pending[this.delimiter.Length + 1] << 8) + this.pending[this.delimiter.Length + 2];
                if (messageSize > this.messageBufferSize)
                {
                    throw new MessageLengthException("Message length is greater than Host maximum message length.");
                }
                if (messageSize < headerSize)
                {
                    throw new BadDelimiterException("Message size is smaller than its header.");
                }
                if (this.pendingCount < messageSize)
                {
                    return;
                }
                messages.Add(this.Take(headerSize, messageSize - headerSize, messageSize));
            }
        }

        private void CutAtZero(List<byte[]> messages)
        {
            int index;
            while ((index = Array.IndexOf(this.pending, (byte)0, 0, this.pendingCount)) >= 0)
            {
                bool tail = index >= this.delimiter.Length;
                for (int i = 0; tail && i < this.delimiter.Length; i++)
                {
                    tail = this.pending[index - this.delimiter.Length + i] == this.delimiter[i];
                }
                messages.Add(this.Take(0, tail ? index - this.delimiter.Length : index, index + 1));
            }
        }

        private int IndexOfDelimiter()
        {
            int last = this.pendingCount - this.delimiter.Length;
            for (int i = 0; i <= last; i++)
            {
                int j = 0;
                while (j < this.delimiter.Length && this.pending[i + j] == this.delimiter[j])
                {
                    j++;
                }
                if (j == this.delimiter.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Copies length bytes from offset as one message (uncompressed), then drops the first
        /// consumed bytes.
        /// </summary>
        private byte[] Take(int offset, int length, int consumed)
        {
            byte[] message = new byte[length];
            Buffer.BlockCopy(this.pending, offset, message, 0, length);
            Buffer.BlockCopy(this.pending, consumed, this.pending, 0, this.pendingCount - consumed);
            this.pendingCount -= consumed;

            return this.compressionType == CompressionType.GZip ? Decompress(message) : message;
        }

        private static byte[] Compress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    gz.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }

        private static byte[] Decompress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                {
                    gz.CopyTo(output);
                }
                return output.ToArray();
            }
        }
    }
}

// Stand-in for NAudio.Lame (not served here): the MP3 writer's shape only. The LAME encoder
// engine is not here, so writing PCM data throws NotSupportedException.
using System;
using System.IO;
using NAudio.Wave;

namespace NAudio.Lame
{
    public class LameMP3FileWriter : Stream
    {
        private readonly Stream _outStream;

        public LameMP3FileWriter(Stream outStream, WaveFormat format, int bitRate)
        {
            _outStream = outStream;
            InputFormat = format;
            BitRate = bitRate;
        }

        public WaveFormat InputFormat { get; }
        public int BitRate { get; }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => 0;
        public override long Position { get => 0; set => throw new NotSupportedException(); }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException("No MP3 encoder (LAME) here");
        }

        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}

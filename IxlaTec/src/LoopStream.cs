/*
 * A WaveStream over another wave stream that can restart it from the beginning after a set delay.
 * Reads pass through. When the source runs dry with looping on, a background task waits
 * DelayBetweenLooping milliseconds and then rewinds the source. The _isLooping flag keeps further
 * empty reads during that wait from starting more rewinds. Length, format and position all come
 * from the source.
 */
using NAudio.Wave;
using Sharpnado.Tasks;
using System;
using System.Threading.Tasks;


namespace IxlaTec
{
    internal class LoopStream : WaveStream
    {
        private WaveStream _sourceStream;
        private bool _isLooping;

        public LoopStream(WaveStream sourceStream)
        {
            _sourceStream = sourceStream;
            this.EnableLooping = true;
        }

        public bool EnableLooping { get; set; }
        public int DelayBetweenLooping { get; set; }

        public override WaveFormat WaveFormat
        {
            get { return _sourceStream.WaveFormat; }
        }

        public override long Length
        {
            get { return _sourceStream.Length; }
        }

        public override long Position
        {
            get { return _sourceStream.Position; }
            set { _sourceStream.Position = value; }
        }

        /// <summary>
        /// Fills the buffer from the source until count bytes are read. At the end of the source
        /// with looping on, it schedules the rewind and returns at once. With looping off, or with
        /// the source already at position zero, it returns what it has, which may be zero.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int totalBytesRead = 0;

            while (totalBytesRead < count)
            {
                int bytesRead = _sourceStream.Read(buffer, offset + totalBytesRead, count - totalBytesRead);
                if (bytesRead == 0)
                {
                    if (_sourceStream.Position == 0 || !EnableLooping)
                    {
                        // something wrong with the source stream
                        break;
                    }
                    // loop
                    loopStream(_sourceStream);
                    // A read that found no data still reports 2 bytes rather than zero, so the
                    // stream does not signal its end while the rewind is pending.
                    return totalBytesRead > 0 ? totalBytesRead : 2;
                }
                totalBytesRead += bytesRead;
            }
            return totalBytesRead;
        }

        /// <summary>
        /// TaskMonitor runs the rewind without Read waiting for it.
        /// </summary>
        void loopStream(WaveStream sourceStream)
        {
            TaskMonitor.Create(() => loopStreamAsync(sourceStream));
        }

        async Task loopStreamAsync(WaveStream sourceStream)
        {
            if (!_isLooping)
            {
                _isLooping = true;
                await Task.Delay(DelayBetweenLooping);
                sourceStream.Position = 0;
                _isLooping = false;
            }
        }
    }
}

/*
 * Downloads MP3 files from a URI and plays them through DirectSound with position reporting. A
 * static registry makes each player that starts stop every other registered player. Load tears
 * down the previous pipeline, decodes the whole download to PCM, wraps it in a PositionStream that
 * raises an event on each read and initializes a DirectSoundOut. Play, Pause, Stop, SetPosition
 * and GetPostion then act on that pipeline, so Load must succeed first. The constructor registers
 * a player and Dispose removes it.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;

namespace IxlaTec
{

    public static class CMp3PlayerChecker
    {
        /// <summary>
        /// Every constructed CMp3Player is added here, and StopAll stops every entry except the one
        /// passed in.
        /// </summary>
        static List<CMp3Player> _players = new List<CMp3Player>();

        public static void subscribe(CMp3Player player)
        {
            _players.Add(player);
        }

        public static void unsubscribe(CMp3Player player)
        {
            _players.Remove(player);
        }

        public static void StopAll(CMp3Player player)
        {
            var list = _players.Where(u => !u.Equals(player)).ToList();
            foreach (var player1 in list) player1.Stop();
        }
    }

    public class CMp3Player : IMp3Player, IDisposable
    {


        public event EventHandler Stopped;
        public event EventHandler<CurrentPositionEventArgs> PositionChanged;
        private BlockAlignReductionStream _stream;
        private DirectSoundOut _output;
        PositionStream _ps;

        #region class
        /// <summary>
        /// Replaces the process-wide certificate validation callback once, when the type is first
        /// used, so HTTPS downloads are accepted only when the certificate has no policy errors.
        /// </summary>
        static CMp3Player()
        {
            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
        }
        public CMp3Player()
        {
            CMp3PlayerChecker.subscribe(this);
        }
        ~CMp3Player()
        {
            Dispose();
        }
        #endregion class

        #region interface

        public void Dispose()
        {
            CMp3PlayerChecker.unsubscribe(this);
        }


        /// <summary>
        /// Returns the start position and total length of the new stream. It returns null after
        /// logging when the download is empty or decoding fails.
        /// </summary>
        public async Task<CurrentPositionEventArgs> Load(string uri)
        {
            try
            {
                disposeWave();

                var wc = new WebClient();
                var bytes = await wc.DownloadDataTaskAsync(uri);
                if (bytes.Length == 0)
                    throw new Exception("no download file");

                WaveStream _root = WaveFormatConversionStream.CreatePcmStream(new Mp3FileReader(new System.IO.MemoryStream(bytes)));
                _ps = new PositionStream(_root);
                _ps.PositionChanged += ps_PositionChanged;
                _stream = new BlockAlignReductionStream(_ps);
                _output = new DirectSoundOut();
                _output.Init(_stream);
                _output.PlaybackStopped += output_PlaybackStopped;



            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }

            return GetPostion();
        }

        /// <summary>
        /// Runs on a worker task: other players are stopped first, then this one plays if it is not
        /// already playing.
        /// </summary>
        public void Play()
        {
            Task.Factory.StartNew(playExclusively);
        }

        public void Stop()
        {
            if (_output?.PlaybackState == PlaybackState.Playing)
            {
                _output.Stop();
            }
        }

        public void Pause()
        {
            if (_output?.PlaybackState == PlaybackState.Playing)
            {
                _output.Pause();
            }
        }

        /// <summary>
        /// Seeks on a worker task in whole seconds, so 12.7 becomes 12 s. Errors from the seek are
        /// ignored.
        /// </summary>
        public void SetPosition(double seconds)
        {
            Task.Factory.StartNew(() =>
           {
               try
               {
                   _stream.CurrentTime = TimeSpan.FromSeconds((int)seconds);
               }
               catch (Exception ex) { }
           });
        }

        public CurrentPositionEventArgs GetPostion()
        {
            return new CurrentPositionEventArgs()
            {
                CurrentTime = _stream.CurrentTime,
                TotalTime = _stream.TotalTime,
                Position = _stream.Position,
                Length = _stream.Length
            };
        }
        #endregion interface

        /// <summary>
        /// Passes everything to the wrapped stream and raises PositionChanged before each read, so
        /// listeners see the position from before that chunk.
        /// </summary>
        private class PositionStream : WaveStream
        {
            public WaveStream SourceStream { get; set; }

            public PositionStream(WaveStream stream)
            {
                this.SourceStream = stream;
            }

            public override long Length => SourceStream.Length;
            public override long Position { get => SourceStream.Position; set => SourceStream.Position = value; }

            public override WaveFormat WaveFormat => SourceStream.WaveFormat;

            public event EventHandler PositionChanged;

            public override int Read(byte[] buffer, int offset, int count)
            {
                PositionChanged?.Invoke(this, new EventArgs());
                return this.SourceStream.Read(buffer, offset, count);
            }
        }

        void ps_PositionChanged(object sender, EventArgs e)
        {
            PositionChanged?.Invoke(this, GetPostion());
        }

        void output_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            Stopped?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Stops and releases the output before the streams it reads. It also unhooks the position
        /// event so a released stream no longer reports to this player.
        /// </summary>
        void disposeWave()
        {
            if (_output != null)
            {
                if (_output.PlaybackState == PlaybackState.Playing) _output.Stop();
                _output.Dispose();
                _output = null;
            }
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
            if (_ps != null)
            {
                _ps.PositionChanged -= ps_PositionChanged;
                _ps.Dispose();
                _ps = null;
            }
        }

        void playExclusively()
        {
            CMp3PlayerChecker.StopAll(this);
            if (_output != null && _output.PlaybackState != PlaybackState.Playing)
            {
                _output.Play();
            }
        }
    }
}

// Stand-in for pjsua2's audio media, player and recorder (the SWIG binding of the native PJSIP
// stack, not served here). The player checks its file and, when made without loop
// (PJMEDIA_FILE_NO_LOOP), raises onEof2 once the WAV file's play time has passed after
// startTransmit. The recorder writes an empty 8 kHz 16-bit mono WAV file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace pjsip
{
    public class AudioMedia : IDisposable
    {
        private readonly List<AudioMedia> _sinks = new List<AudioMedia>();

        public IList<AudioMedia> Sinks { get { lock (_sinks) return _sinks.ToArray(); } }

        public virtual void startTransmit(AudioMedia sink)
        {
            lock (_sinks)
                if (!_sinks.Contains(sink))
                    _sinks.Add(sink);
        }

        public virtual void stopTransmit(AudioMedia sink)
        {
            lock (_sinks)
                _sinks.Remove(sink);
        }

        public virtual void Dispose()
        {
            lock (_sinks)
                _sinks.Clear();
        }
    }

    public class AudioMediaPlayer : AudioMedia
    {
        public const uint PJMEDIA_FILE_NO_LOOP = 1;
        private string _file;
        private uint _options;
        private bool _disposed;

        public void createPlayer(string file_name) { createPlayer(file_name, 0); }

        public void createPlayer(string file_name, uint options)
        {
            if (!File.Exists(file_name))
                throw new FileNotFoundException("pjsua2: cannot open file", file_name);
            _file = file_name;
            _options = options;
        }

        public override void startTransmit(AudioMedia sink)
        {
            base.startTransmit(sink);
            if ((_options & PJMEDIA_FILE_NO_LOOP) != 0)
            {
                int ms = playTimeMs(_file);
                Task.Delay(ms).ContinueWith(t => { if (!_disposed) onEof2(); });
            }
        }

        public virtual void onEof2() { }

        public override void Dispose()
        {
            _disposed = true;
            base.Dispose();
        }

        private static int playTimeMs(string file)
        {
            try
            {
                using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
                {
                    if (r.BaseStream.Length < 44) return 0;
                    r.BaseStream.Position = 28;
                    int byteRate = r.ReadInt32();
                    long data = r.BaseStream.Length - 44;
                    return byteRate > 0 ? (int)(data * 1000 / byteRate) : 0;
                }
            }
            catch (IOException)
            {
                return 0;
            }
        }
    }

    public class AudioMediaRecorder : AudioMedia
    {
        public string FilePath { get; private set; }

        public void createRecorder(string file_name)
        {
            FilePath = file_name;
            using (BinaryWriter w = new BinaryWriter(File.Create(file_name)))
            {
                w.Write(new[] { 'R', 'I', 'F', 'F' }); w.Write(36);
                w.Write(new[] { 'W', 'A', 'V', 'E' }); w.Write(new[] { 'f', 'm', 't', ' ' });
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000);
                w.Write((short)2); w.Write((short)16);
                w.Write(new[] { 'd', 'a', 't', 'a' }); w.Write(0);
            }
        }
    }
}

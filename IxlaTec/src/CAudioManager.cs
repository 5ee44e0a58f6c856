/*
 * Plays audio files and embedded sounds through DirectSound, lists playback and capture devices,
 * records the microphone to a temporary WAV file, converts WAV to MP3 and writes two-direction
 * call traces to WAV files. Playback uses one shared pipeline: SetAudioFile stops the player,
 * builds a reader with createInputStream, creates the DirectSound player if there is none and
 * initializes it. Play, Pause, Stop, SetCurrentTime and SetVolume then act on that reader and
 * player. A 500 ms timer reports the reader's current time and stops on pause or when playback
 * ends. The trace methods share two writer fields, so a Start call must come before the matching
 * Write and Stop calls.
 */
using NAudio.Dsp;
using NAudio.Lame;
using NAudio.Wave;
using NAudio.Wave.Compression;
using NAudio.Wave.SampleProviders;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using DaldaLia.ViewModels;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using Timer = System.Timers.Timer;

namespace IxlaTec
{
    public class CAudioManager : IAudioManager
    {
        /// <summary>
        /// Ticks every 500 ms from Play until Pause or the end of playback, driving
        /// OnCurrentTimeEvent.
        /// </summary>
        private Timer _timer = new Timer(500);

        public CAudioManager()
        {
            _timer.Elapsed += _timer_Elapsed;
        }

        private CSoundDeviceInfo _selectedSoundDevice;

        private IWavePlayer _wavePlayer;
        /// <summary>
        /// Head of the current playback pipeline. Each new input disposes and replaces it, and the
        /// timer, SetCurrentTime and SetAudioFile read their times from it.
        /// </summary>
        private WaveStream _audioFileReader;

        /// <summary>
        /// Each createInputStream points this at the volume of its own SampleChannel, so SetVolume
        /// has an effect only after an input has been set.
        /// </summary>
        private Action<float> _setVolumeDelegate;
        private WaveIn waveSourceMic = null;
        private WaveFileWriter waveFileMic = null;
        /// <summary>
        /// Trace writers shared by the PCM and G711 regions: received audio goes to wf_recv and all
        /// other audio to wf_send.
        /// </summary>
        WaveFileWriter wf_recv = null;
        WaveFileWriter wf_send = null;
        /// <summary>
        /// Resamples 8 kHz to 16 kHz 16-bit mono for the PCM traces; StartPCMSFRecord creates it.
        /// </summary>
        AcmStream resampleStream = null;

        #region interface---------------------------
        public event EventHandler OnStoppedEvent;
        public event EventHandler<TimeSpan> OnCurrentTimeEvent;

        void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_audioFileReader != null)
                OnCurrentTimeEvent?.Invoke(this, _audioFileReader.CurrentTime);
        }

        /// <summary>
        /// Lists WaveIn capture devices sorted by product name, which fills both Description and
        /// ModuleName.
        /// </summary>
        public List<CSoundDeviceInfo> GetMicroDeviceInfos()
        {
            var devs = new List<CSoundDeviceInfo>();
            int waveInDevices = NAudio.Wave.WaveIn.DeviceCount;
            for (int waveInDevice = 0; waveInDevice < waveInDevices; waveInDevice++)
            {
                var x = WaveIn.GetCapabilities(waveInDevice);
                devs.Add(new CSoundDeviceInfo()
                {
                    Guid = x.ProductGuid,
                    Description = x.ProductName,
                    ModuleName = x.ProductName
                });
            }

            devs = devs.OrderBy(u => u.ModuleName).ToList();
            return devs;
        }

        public List<CSoundDeviceInfo> GetSoundDeviceInfos()
        {
            var devs = new List<CSoundDeviceInfo>();
            foreach (var device in DirectSoundOut.Devices)
            {
                devs.Add(new CSoundDeviceInfo()
                {
                    Guid = device.Guid,
                    Description = device.Description,
                    ModuleName = device.ModuleName
                });
            }
            // The first DirectSound device stays at the top and only the rest are sorted by
            // description; an empty list is returned as it is.
            if (devs.Count == 0) return devs;
            var first = devs.First();
            devs.Remove(first);
            devs = devs.OrderBy(u => u.Description).ToList();
            devs.Insert(0, first);

            return devs;
        }

        /// <summary>
        /// Lists active Core Audio capture endpoints. Each entry gets a new random Guid on every
        /// call, so entries from different calls cannot be matched by Guid, and ModuleName is
        /// empty. As in GetSoundDeviceInfos, the first endpoint stays first and the rest are sorted
        /// by friendly name.
        /// </summary>
        public List<CSoundDeviceInfo> GetInputSoundDeviceInfos()
        {
            var devs = new List<CSoundDeviceInfo>();
            var deviceEnum = new NAudio.CoreAudioApi.MMDeviceEnumerator();
            foreach (var device in deviceEnum.EnumerateAudioEndPoints(NAudio.CoreAudioApi.DataFlow.Capture, NAudio.CoreAudioApi.DeviceState.Active))
            {

                devs.Add(new CSoundDeviceInfo()
                {
                    Guid = Guid.NewGuid(),
                    Description = device.DeviceFriendlyName,
                    ModuleName = ""
                });
            }

            var first = devs.First();
            devs.Remove(first);
            devs = devs.OrderBy(u => u.Description).ToList();
            devs.Insert(0, first);

            return devs;
        }

        /// <summary>
        /// Maps NAudio's PlaybackState to EPlaybackState by member name. It is null when no player
        /// exists yet or when the name has no match.
        /// </summary>
        public EPlaybackState? State => _wavePlayer == null ? (EPlaybackState?)null :
            Enum.TryParse(_wavePlayer.PlaybackState.ToString(), out EPlaybackState parseState) ? parseState : (EPlaybackState?)null;

        public void Pause()
        {
            _timer.Stop();
            if (_wavePlayer != null)
            {
                _wavePlayer.Pause();
            }
        }

        /// <summary>
        /// Starts the position timer even when no player exists; the timer raises events only while
        /// a reader is set.
        /// </summary>
        public void Play()
        {
            _timer.Start();
            if (_wavePlayer != null)
            {
                _wavePlayer.Play();
            }
        }

        public void PlaySound(IDefaultSound sound)
        {
            PlaySound(sound, false, 0);
        }

        /// <summary>
        /// Loads the embedded resource named by sound.Value into memory and plays it through the
        /// stream pipeline. LoopStream waits delay milliseconds between repeats.
        /// </summary>
        public void PlaySound(IDefaultSound sound, bool enableLooping, int delay)
        {
            var stream = new MemoryStream(ResourceHelper.GetEmbeddedResourceAsBytes(sound.Value));
            SetAudioFile(stream, enableLooping, delay);
            Play();
        }

        public void PlayLoop()
        {
        }

        /// <summary>
        /// A zero duration from SetAudioFile counts as failure: nothing plays, an error is logged,
        /// and the zero is still returned.
        /// </summary>
        public TimeSpan Play(string audioFile)
        {
            TimeSpan duration = SetAudioFile(audioFile);
            if (duration.TotalMilliseconds > 0)
            {
                Play();
            }
            else
            {
                CLogger.Error("Impossible de lire le fichier, Certificat OK ?");
            }

            return duration;
        }

        /// <summary>
        /// Opens the file name through Media Foundation. Any exception, including the empty-name
        /// check in createInputStream and a failing Init, becomes a zero duration instead of being
        /// thrown.
        /// </summary>
        public TimeSpan SetAudioFile(string audioFile)
        {
            Stop();
            try
            {
                var audioFileStream = createInputStream(audioFile);
                if (_wavePlayer == null)
                {
                    initWavePlayer();
                }

                _wavePlayer.Init(audioFileStream);
                return _audioFileReader.TotalTime;
            }
            catch (Exception)
            {
                return TimeSpan.FromSeconds(0);
            }
        }

        public TimeSpan SetAudioFile(Stream mediaStream)
        {
            return SetAudioFile(mediaStream, false, 0);
        }

        /// <summary>
        /// Unlike the file-name overload, this one lets exceptions reach the caller. Playback stops
        /// before the reader is replaced.
        /// </summary>
        public TimeSpan SetAudioFile(Stream mediaStream, bool enableLooping, int delay)
        {
            Stop();
            var audioFileStream = createInputStream(mediaStream, enableLooping, delay);
            if (_wavePlayer == null)
            {
                initWavePlayer();
            }

            _wavePlayer.Init(audioFileStream);
            return _audioFileReader.TotalTime;
        }

        public void SetCurrentTime(TimeSpan currentTime)
        {
            if (_audioFileReader != null)
                _audioFileReader.CurrentTime = currentTime;
        }

        /// <summary>
        /// Recreates the player on the chosen DirectSound device. The new player gets input only at
        /// the next SetAudioFile.
        /// </summary>
        public void SetSoundDevice(CSoundDeviceInfo soundDeviceInfo)
        {
            _selectedSoundDevice = soundDeviceInfo;
            initWavePlayer();
        }

        public void Stop()
        {
            if (_wavePlayer != null && _wavePlayer.PlaybackState != PlaybackState.Stopped)
            {
                _wavePlayer.Stop();
            }
        }

        #endregion interface---------------------------

        /// <summary>
        /// Takes volume on a 0 to 100 scale: 50 becomes 0.5f on the SampleChannel.
        /// </summary>
        public void SetVolume(double volume)
        {
            _setVolumeDelegate?.Invoke((float)volume / 100);
        }

        /// <summary>
        /// Detaches playbackStopped from the old player before replacing it, so that player's later
        /// stop events no longer reach OnStoppedEvent. A null selected device means the default
        /// DirectSound device.
        /// </summary>
        private void initWavePlayer()
        {
            Stop();
            if (_wavePlayer != null)
            {
                _wavePlayer.PlaybackStopped -= playbackStopped;
            }

            if (_selectedSoundDevice == null)
            {
                _wavePlayer = new DirectSoundOut();
            }
            else
            {
                _wavePlayer = new DirectSoundOut(_selectedSoundDevice.Guid);
            }
            _wavePlayer.PlaybackStopped += playbackStopped;
        }

        /// <summary>
        /// Builds the Media Foundation chain: a float-output reader that repositions on read, then
        /// a SampleChannel forced to stereo that carries volume, then a MeteringSampleProvider on
        /// top. The previous reader is disposed before the new one is stored. Any reader failure is
        /// rethrown as one generic exception.
        /// </summary>
        private ISampleProvider createInputStream(string audioFile)
        {
            if (string.IsNullOrWhiteSpace(audioFile))
            {
                throw new Exception("audio file empty");
            }

            try
            {
                var readerSettings = new MediaFoundationReader.MediaFoundationReaderSettings
                {
                    RepositionInRead = true,
                    RequestFloatOutput = true,
                    SingleReaderObject = true
                };
                _audioFileReader?.Dispose();
                _audioFileReader = new MediaFoundationReader(audioFile, readerSettings);
            }
            catch (Exception)
            {
                throw new Exception("sound file corrupted or https certificate error");
            }

            var audioFileStreamWithLoop = new SampleChannel(_audioFileReader, true);
            _setVolumeDelegate = volume => audioFileStreamWithLoop.Volume = volume;
            return new MeteringSampleProvider(audioFileStreamWithLoop);
        }

        /// <summary>
        /// Copies the whole input into memory and tries to read it as MP3. If that fails, it
        /// rewinds to position zero, because the failed attempt may have moved the stream, and
        /// reads it as WAV. The LoopStream is converted to PCM and block-aligned so that seeking by
        /// CurrentTime lands on whole sample frames.
        /// </summary>
        private ISampleProvider createInputStream(Stream mediaStream, bool enableLooping, int delay)
        {
            var cloneStream = new MemoryStream(mediaStream.ReadFully());
            LoopStream wav;
            try
            {
                wav = new LoopStream(new Mp3FileReader(cloneStream));
            }
            catch
            {
                cloneStream.Position = 0;
                wav = new LoopStream(new WaveFileReader(cloneStream));
            }

            wav.EnableLooping = enableLooping;
            wav.DelayBetweenLooping = delay;
            _audioFileReader?.Dispose();
            _audioFileReader = new BlockAlignReductionStream(WaveFormatConversionStream.CreatePcmStream(wav));
            var audioFileStreamWithLoop = new SampleChannel(_audioFileReader, true);
            _setVolumeDelegate = volume => audioFileStreamWithLoop.Volume = volume;
            return new MeteringSampleProvider(audioFileStreamWithLoop);
        }

        private static Stream GetStreamFromUrl(string url)
        {
            byte[] imageData = null;

            using (var wc = new WebClient())
                imageData = wc.DownloadData(url);

            return new MemoryStream(imageData);
        }

        /// <summary>
        /// Runs when playback ends or is stopped. It stops the position timer and forwards the
        /// event.
        /// </summary>
        private void playbackStopped(object sender, StoppedEventArgs e)
        {
            _timer.Stop();
            OnStoppedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Records from the default WaveIn device into a new temporary WAV file. Recording stops by
        /// itself once the file passes 30 seconds at the format's byte rate, for example 30 × 16000
        /// = 480000 bytes for 8 kHz 16-bit mono.
        /// </summary>
        public void GetMicroStream()
        {
            waveSourceMic = new WaveIn();

            waveFileMic = new WaveFileWriter(Path.GetTempFileName(), waveSourceMic.WaveFormat);

            waveSourceMic.DataAvailable += (s, a) =>
            {
                waveFileMic.Write(a.Buffer, 0, a.BytesRecorded);
                if (waveFileMic.Position > waveFileMic.WaveFormat.AverageBytesPerSecond * 30)
                {
                    waveSourceMic.StopRecording();
                }
            };
            waveSourceMic.StartRecording();
        }

        /// <summary>
        /// Must follow GetMicroStream. Disposing the writer completes the WAV header, and the
        /// temporary file's path is returned to the caller.
        /// </summary>
        public string StopMicroStream()
        {
            var fileName = waveFileMic.Filename;

            waveSourceMic.StopRecording();
            waveFileMic?.Dispose();
            waveFileMic = null;
            waveSourceMic.Dispose();

            return fileName;
        }

        /// <summary>
        /// Downloads the whole resource into memory before converting it.
        /// </summary>
        public byte[] ConvertWavToMp3(Uri uri)
        {
            using WebClient wc = new WebClient();
            using MemoryStream streamToConvert = new MemoryStream(wc.DownloadData(uri));
            return ConvertWavToMp3(streamToConvert);
        }

        /// <summary>
        /// Converts only files with a .wav extension, in any letter case; all others give null.
        /// </summary>
        public byte[] ConvertWavToMp3(string file)
        {
            if (Path.GetExtension(file).ToLower() == ".wav")
            {
                using FileStream fileStream = File.OpenRead(file);
                return ConvertWavToMp3(fileStream);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Resamples to 8 kHz 16-bit mono PCM through ACM, then encodes with LAME at 32 kbps into
        /// memory. The LAME writer is closed before ToArray so that its last frames are in the
        /// output. Any failure is logged and returns null.
        /// </summary>
        public byte[] ConvertWavToMp3(Stream wavStream)
        {
            try
            {
                WaveFormat waveFormat = new WaveFormat(8000, 16, 1);
                using MemoryStream outputStream = new MemoryStream();
                using (WaveFileReader readerStream = new WaveFileReader(wavStream))
                {
                    using (WaveFormatConversionStream pcmStream = new WaveFormatConversionStream(waveFormat, readerStream))
                    {
                        using (LameMP3FileWriter mp3File = new LameMP3FileWriter(outputStream, pcmStream.WaveFormat, 32))
                        {
                            pcmStream.CopyTo(mp3File);
                        }
                        return outputStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #region traces Standard PCM log SFR

        /// <summary>
        /// Opens the received and sent trace files at 16 kHz 16-bit mono, named by adding _recv and
        /// _send to fileName. It also prepares the 8 kHz to 16 kHz converter, and must be called
        /// before WritePCMSFSample and StopPCMSFRecord.
        /// </summary>
        public void StartPCMSFRecord(string fileName)
        {
            wf_recv = new WaveFileWriter(fileName + "_recv", new WaveFormat(16000, 1));
            wf_send = new WaveFileWriter(fileName + "_send", new WaveFormat(16000, 1));
            resampleStream = new AcmStream(
                        new WaveFormat(8000, 16, 1),
                        new WaveFormat(16000, 16, 1));
        }

        /// <summary>
        /// Resamples 8 kHz input to 16 kHz to match the trace files and writes other rates
        /// unchanged, so that input must already be in the files' format. A direction of 2 means
        /// received; any other value means sent.
        /// </summary>
        public void WritePCMSFSample(byte[] buffer, int count, int direction, int samplingFreqHz)
        {
            if (samplingFreqHz == 8000)
            {
                int inputUsed = 0;
                // count must fit in the converter's source buffer. A 160-byte block (80 samples,
                // 10 ms at 8 kHz) comes out as about 320 bytes at 16 kHz.
                Buffer.BlockCopy(buffer, 0, resampleStream.SourceBuffer, 0, count);
                int bytesConverted = resampleStream.Convert(count, out inputUsed);
                // Output is written only when the converter consumed the whole input; otherwise
                // the block is dropped.
                if (inputUsed == count)
                {
                    byte[] resampleBuffer = new byte[bytesConverted];
                    Buffer.BlockCopy(resampleStream.DestBuffer, 0, resampleBuffer, 0, bytesConverted);

                    if (direction == 2)
                        wf_recv.Write(resampleBuffer, 0, bytesConverted);
                    else
                        wf_send.Write(resampleBuffer, 0, bytesConverted);
                }
            }
            else
            {
                if (direction == 2)
                    wf_recv.Write(buffer, 0, count);
                else
                    wf_send.Write(buffer, 0, count);
            }
        }

        public void StopPCMSFRecord()
        {
            wf_send.Close();
            wf_recv.Close();
        }
        #endregion

        #region traces G711 log SFR

        /// <summary>
        /// Opens the same two 16 kHz trace writers as the PCM region, replacing any writers already
        /// held.
        /// </summary>
        public void StartG711SFRecord(string fileName)
        {
            wf_recv = new WaveFileWriter(fileName + "_recv", new WaveFormat(16000, 1));
            wf_send = new WaveFileWriter(fileName + "_send", new WaveFormat(16000, 1));
        }

        public void WriteG711SFSample(byte[] buffer, int count, int direction)
        {
        }

        /// <summary>
        /// Closes both trace writers and needs an earlier Start call.
        /// </summary>
        public void StopG711SFRecord()
        {
            wf_send.Close();
            wf_recv.Close();
        }
        #endregion

    }
}

/*
 * Contract for audio output and input: listing microphone, output and input devices, choosing the
 * device, playing files or streams, converting WAV to MP3, and recording samples to a file.
 * Playback loads a source with SetAudioFile, which returns a TimeSpan, then moves it with Play,
 * Pause, Stop and SetCurrentTime, while OnCurrentTimeEvent reports a TimeSpan and OnStoppedEvent
 * signals the stop. Recording follows a start, write, stop sequence, with one sequence for PCM and
 * one for G.711.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenvoTec.Enums;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// The manager of audio.
    /// </summary>
    public interface IAudioManager
    {
        event EventHandler OnStoppedEvent;

        event EventHandler<TimeSpan> OnCurrentTimeEvent;

        /// <summary>
        /// Nullable, so callers must handle a null state.
        /// </summary>
        EPlaybackState? State { get; }

        List<CSoundDeviceInfo> GetMicroDeviceInfos();

        List<CSoundDeviceInfo> GetSoundDeviceInfos();

        List<CSoundDeviceInfo> GetInputSoundDeviceInfos();

        void SetSoundDevice(CSoundDeviceInfo soundDeviceInfo);

        TimeSpan SetAudioFile(string audioFile);

        TimeSpan SetAudioFile(Stream mediaStream);

        TimeSpan SetAudioFile(Stream mediaStream, bool enableLooping, int delay);

        void Play();

        TimeSpan Play(string audioFile);

        void PlaySound(IDefaultSound sound);

        void PlaySound(IDefaultSound sound, bool enableLooping, int delay);

        void Stop();

        void Pause();

        void SetCurrentTime(TimeSpan currentTime);

        void SetVolume(double volume);

        byte[] ConvertWavToMp3(Uri uri);

        byte[] ConvertWavToMp3(string file);

        byte[] ConvertWavToMp3(Stream wavStream);

        void StartPCMSFRecord(string fileName);

        /// <summary>
        /// Used between StartPCMSFRecord and StopPCMSFRecord; unlike WriteG711SFSample it also
        /// takes a sampling frequency in hertz.
        /// </summary>
        void WritePCMSFSample(byte[] buffer, int lenght, int direction, int samplingFreqHz);

        void StopPCMSFRecord();

        void StartG711SFRecord(string fileName);

        void WriteG711SFSample(byte[] buffer, int lenght, int direction);

        void StopG711SFRecord();
    }
}

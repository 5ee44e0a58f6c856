using System;
using System.IO;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec.Interfaces;

namespace QuabeNor
{
    /// <summary>
    /// Plays a media file of the user's sound library (by its GUID) on the client's IAudioManager,
    /// as the view models' CSound does.
    /// </summary>
    public static class Player
    {
        public static async Task PlaySound(string mediaGuid, bool loop)
        {
            if (string.IsNullOrWhiteSpace(mediaGuid))
                return;
            await Task.Run(() =>
            {
                try
                {
                    Stream stream = CTwsManager.FilesManager.Load(mediaGuid)?.Stream;
                    if (stream == null)
                    {
                        CLogger.Debug($"Player - no media {mediaGuid}");
                        return;
                    }
                    IAudioManager audioManager = SimpleIoc.Default.GetInstance<IAudioManager>();
                    audioManager.SetAudioFile(stream, loop, 0);
                    audioManager.Play();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        public static void StopSound()
        {
            try
            {
                SimpleIoc.Default.GetInstance<IAudioManager>().Stop();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}

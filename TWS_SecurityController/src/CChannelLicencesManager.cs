/*
 * Derives audio and video channel counts from licences and configured bot groups. Available counts
 * are the licence numbers for the TWS-CNF (audio) and TWS-CNV (video) entries. Real used counts
 * sum device counts over bot groups, with VIS groups counted as video and all others as audio.
 * When audio use exceeds its licences and the whole excess fits in free video channels, the excess
 * moves from audio use to video use. Every method returns -100 on any failure, and callers pass
 * -100 on unchanged.
 */
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace TWS_SecurityController
{
    /// <summary>
    /// CChannelLicencesManager
    /// </summary>
    public class CChannelLicencesManager
    {
        public static int GetAudioChannelAvailableCount()
        {
            try
            {
                // Reads the licence count at the position that TWS-CNF holds in the licenced
                // application list, creating a new service object on each call.
                return new CSecurityManagerSvc().GetAvailableLicences()[CLicencesManager.Instance.LicencedApplications.IndexOf("TWS-CNF")];
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }

        static int getAudioChannelUsedRealCount()
        {
            try
            {
                // Counts each device of every non-VIS bot group as one audio channel.
                return  ( from bg in CContext.Database.Queryable<CBotsGroup>() where bg.ApplicationGuid != CTwsApplicationsGuids.VIS select bg.Devices.Count ).ToArray().Sum();
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }
        static int getAudioChannelOverCount()
        {
            try
            {
                int audioUsed = getAudioChannelUsedRealCount();
                int audioAvailable = GetAudioChannelAvailableCount();

                if (audioUsed == -100 || audioAvailable == -100)
                { return -100; }

                // Positive when audio use exceeds its licences; for example, 13 used with 10
                // licensed gives 3.
                return audioUsed - audioAvailable;
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }

        public static int GetAudioChannelUsedCount()
        {
            try
            {
                int audioUsed = getAudioChannelUsedRealCount();
                int audioOver = getAudioChannelOverCount();
                int videoFree = getVideoChannelFreeRealCount();

                if (audioUsed == -100 || audioOver == -100 || videoFree == -100)
                { return -100; }

                // OVER USED AUDIO GOES ON VIDEO CHANNELS.
                if (audioOver > 0 && audioOver <= videoFree)
                {
                    // The excess moves only when all of it fits. With 13 used, 10 licensed and 4
                    // free video channels, the 3 over fit and audio used becomes 10. With 5 over
                    // and 4 free, nothing moves.
                    audioUsed -= audioOver;
                }


                return audioUsed;
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }
        public static int GetAudioChannelFreeCount()
        {
            try
            {
                int audioAvailable = GetAudioChannelAvailableCount();
                int audioAlreadyUsed = GetAudioChannelUsedCount();
                // Adds free video channels, since audio can overflow onto them. With 10 licensed,
                // 10 used after overflow and 1 free video channel, the result is 1.
                int videoFree = GetVideoChannelFreeCount();

                if (audioAvailable == -100 || audioAlreadyUsed == -100 || videoFree == -100)
                { return -100; }

                return audioAvailable - audioAlreadyUsed + videoFree;
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }

        public static int GetVideoChannelAvailableCount()
        {
            try
            {
                return new CSecurityManagerSvc().GetAvailableLicences()[CLicencesManager.Instance.LicencedApplications.IndexOf("TWS-CNV")];
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }
        static int getVideoChannelUsedRealCount()
        {
            try
            {
                return (from bg in CContext.Database.Queryable<CBotsGroup>() where bg.ApplicationGuid == CTwsApplicationsGuids.VIS select bg.Devices.Count).ToArray().Sum();
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }

        public static int GetVideoChannelUsedCount()
        {
            try
            {
                int videoUsed = getVideoChannelUsedRealCount();
                int audioOver = getAudioChannelOverCount();
                int videoFree = getVideoChannelFreeRealCount();

                if (videoUsed == -100 || audioOver == -100 || videoFree == -100)
                { return -100; }

                // OVER USED AUDIO GOES ON VIDEO CHANNELS.
                if (audioOver > 0 && audioOver <= videoFree)
                {
                    // Mirrors GetAudioChannelUsedCount by adding the same excess here, so 4 real
                    // video devices plus 3 overflowing audio channels give 7.
                    videoUsed += audioOver;
                }

                return videoUsed;
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }


        /// <summary>
        /// Uses real counts only, so audio overflow is not included.
        /// </summary>
        static int getVideoChannelFreeRealCount()
        {
            try
            {
                int videoAvailable = GetVideoChannelAvailableCount();
                int videoUsed = getVideoChannelUsedRealCount();

                if (videoAvailable == -100 || videoUsed == -100)
                { return -100; }

                return videoAvailable - videoUsed;

            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }

        /// <summary>
        /// Includes audio overflow; for example, 8 licensed minus 7 used gives 1.
        /// </summary>
        public static int GetVideoChannelFreeCount()
        {
            try
            {
                int videoAvailable = GetVideoChannelAvailableCount();
                int videoUsed = GetVideoChannelUsedCount();

                if (videoAvailable == -100 || videoUsed == -100)
                { return -100; }

                int videoFree = videoAvailable - videoUsed;
                return videoFree;
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);
                return -100;
            }
        }
    }
}

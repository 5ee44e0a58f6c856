/*
 * Holds a fixed set of parameter names as static read-only string properties, so callers read them
 * through a member instead of repeating the text. Each getter returns a private static field that
 * is set inline. In every case shown, the string is exactly the property's own name. There is no
 * instance state and no required call order.
 */
namespace RaldaNo
{
    /// <summary>
    /// The struct has only static members, so it holds no per-value data. All access goes through
    /// the type name, e.g. STWSMALParameter.WaveMALDirectoryTemp.
    /// </summary>
    public struct STWSMALParameter
    {
        /// Parameters

        static string waveMALDirectoryTemp = "WaveMALDirectoryTemp";
        /// <summary>
        /// The property has a getter only and its backing field is private, so code outside this
        /// struct cannot change the value.
        /// </summary>
        public static string WaveMALDirectoryTemp
        {
            get
            {
                return waveMALDirectoryTemp;
            }
        }

        /// <summary>
        /// The Wave/Ann and MAL/RUL variants below share one naming pattern. The properties return
        /// these strings unchanged, so editing a literal changes what every caller receives.
        /// </summary>
        static string waveAnnMALDirectoryTemp = "WaveAnnMALDirectoryTemp";
        public static string WaveAnnMALDirectoryTemp
        {
            get
            {
                return waveAnnMALDirectoryTemp;
            }
        }

        static string waveAnnRULDirectoryTemp = "WaveAnnRULDirectoryTemp";
        public static string WaveAnnRULDirectoryTemp
        {
            get
            {
                return waveAnnRULDirectoryTemp;
            }
        }

        static string usersWaveMALFinalDirectory = "UsersWaveMALFinalDirectory";
        public static string UsersWaveMALFinalDirectory
        {
            get
            {
                return usersWaveMALFinalDirectory;
            }
        }

        static string usersWaveRULFinalDirectory = "UsersWaveRULFinalDirectory";
        public static string UsersWaveRULFinalDirectory
        {
            get
            {
                return usersWaveRULFinalDirectory;
            }
        }

        static string usersAnnMALFinalDirectory = "UsersAnnMALFinalDirectory";
        public static string UsersAnnMALFinalDirectory
        {
            get
            {
                return usersAnnMALFinalDirectory;
            }
        }

        static string usersAnnRULFinalDirectory = "UsersAnnRULFinalDirectory";
        public static string UsersAnnRULFinalDirectory
        {
            get
            {
                return usersAnnRULFinalDirectory;
            }
        }

        /// <summary>
        /// The URL-prefixed names are separate strings of their own and are not built from the
        /// UsersAnn ones above.
        /// </summary>
        static string usersURLAnnMALFinalDirectory = "UsersURLAnnMALFinalDirectory";
        public static string UsersURLAnnMALFinalDirectory
        {
            get
            {
                return usersURLAnnMALFinalDirectory;
            }
        }

        static string usersURLAnnRULFinalDirectory = "UsersURLAnnRULFinalDirectory";
        public static string UsersURLAnnRULFinalDirectory
        {
            get
            {
                return usersURLAnnRULFinalDirectory;
            }
        }

        /// <summary>
        /// From here on the names are in upper case, but property and value still match exactly:
        /// MAILMSGTIMEMAX returns "MAILMSGTIMEMAX".
        /// </summary>
        static string mailMsgTimeMax = "MAILMSGTIMEMAX";
        public static string MAILMSGTIMEMAX
        {
            get
            {
                return mailMsgTimeMax;
            }
        }

        static string mediaFileTypeEmail = "MEDIAFILETYPEEMAIL";
        public static string MEDIAFILETYPEEMAIL
        {
            get
            {
                return mediaFileTypeEmail;
            }
        }

        static string mediaFileTypeStorage = "MEDIAFILETYPESTORAGE";
        public static string MEDIAFILETYPESTORAGE
        {
            get
            {
                return mediaFileTypeStorage;
            }
        }

        static string bypassForwardCode = "BYPASSFORWARDCODE";
        public static string BYPASSFORWARDCODE
        {
            get
            {
                return bypassForwardCode;
            }
        }
        /// <summary>
        /// A new entry follows the same shape as the pairs above: a private static field plus a
        /// matching getter.
        /// </summary>
        static string vmTWSFirst = "VMTWSFIRST";
        public static string VMTWSFIRST
        {
            get
            {
                return vmTWSFirst;
            }
        }
    }
}

/*
 * Maps a softphone state code to a localized message, falling back to the caller's default when
 * the code can't be read as a state.
 */
using System;
using TWS_Logger;
using TWS_Localizing.Languages;
using ZenvoTec.Enums;

namespace ZenvoTec
{
    /// <summary>
    ///     Class CSoftphoneStates.
    /// </summary>
    public class CSoftphoneStates
    {
        /// <summary>
        ///     Gets the state message by code.
        /// </summary>
        /// <param name="codeState">State of the code.</param>
        /// <param name="defaultMessage">The default message.</param>
        /// <returns>System.String.</returns>
        public static string GetStateMessageByCode(object codeState, string defaultMessage)
        {
            try
            {
                // A string is used as is, anything else through ToString; a null codeState throws
                // here and ends in the catch, returning the default.
                var eState = codeState as string ?? codeState.ToString();
                // Enum.Parse accepts member names or numeric strings and throws on anything else;
                // a number matching no member parses anyway and reaches the generic message below.
                var messageState = (ESotfphoneStates)Enum.Parse(typeof(ESotfphoneStates), eState);
                switch (messageState)
                {
                    case ESotfphoneStates.ECoreCreateMediaEngineFailure:
                        defaultMessage = Language.NoSoundCard;
                        break;
                    case ESotfphoneStates.ERequestUnauthorized:
                        defaultMessage = Language.SoftphoneRequestUnauthorized;
                        break;
                    case ESotfphoneStates.ERequestTimeout:
                        defaultMessage = Language.SoftphoneRequestTimeout;
                        break;
                    case ESotfphoneStates.ERequestForbidden:
                        defaultMessage = Language.SoftphoneRequestForbidden;
                        break;
                    case ESotfphoneStates.EServiceUnavailable:
                        defaultMessage = Language.SoftphoneServiceUnavailable;
                        break;
                    // Any recognised state not listed above replaces the default with the generic
                    // softphone error, so the caller's default is used only when parsing fails.
                    default:
                        defaultMessage = Language.SoftphoneGenericErrorMessage;
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return defaultMessage;
        }
    }
}

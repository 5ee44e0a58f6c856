using System;
using System.Linq;
using BrideNor;
using DorsaLix;
using RaldaNo;
using TWS_Localizing;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec.Tools;

namespace TWS_MakeCall
{
    /// <summary>
    /// Outcome of a click-to-call: the message to show, empty when the call was placed.
    /// </summary>
    public class CMakeCallResult
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// Click-to-call ("--makecall NUMBER", e.g. from a tel: or callto: link): places the call from
    /// the default device of the user of the last login, with its saved token, through the toolkit
    /// web service, without opening the client.
    /// </summary>
    public static class CMakeCall
    {
        private static readonly string[] _prefixes = { "tel:", "callto:", "sip:" };

        public static CMakeCallResult Run(string[] args)
        {
            CMakeCallResult result = new CMakeCallResult();
            try
            {
                string number = getNumber(args);
                if (string.IsNullOrWhiteSpace(number))
                {
                    result.Message = LangHelper.GetString("MakeCall_NoNumber");
                    return result;
                }

                CSettingsLoginInfo login = CSettings.Instance.LastLoginInfo;
                if (login == null || string.IsNullOrWhiteSpace(login.TokenGuid))
                {
                    result.Message = LangHelper.GetString("MakeCall_NotConnected");
                    return result;
                }

                if (!CTwsManager.PreInit(login.Servername))
                {
                    result.Message = string.Format(LangHelper.GetString("Error_Server_Not_Found"), login.Servername);
                    return result;
                }

                CUserProfile profile = CWebServicesManager.Instance.User.TWS_GetMyProfileAsync(login.TokenGuid).Result;
                string device = profile?.User?.DefaultDevice?.Number;
                CLogger.Info($"MakeCall {device} -> {number}");
                int error = CWebServicesManager.Instance.Toolkit.TWS_MakeCallAsync(login.TokenGuid, device, number).Result;
                if (error < 0)
                {
                    result.Message = string.Format(LangHelper.GetString("MakeCall_Error"), number, (EError)error);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.Message = e.GetBaseException().Message;
            }
            return result;
        }

        /// <summary>
        /// The first argument that is neither an option nor blank, without its link prefix and
        /// without the separators of a written number ("tel:+33 1-23.45" gives "+3312345").
        /// </summary>
        private static string getNumber(string[] args)
        {
            string arg = args?.FirstOrDefault(u => !string.IsNullOrWhiteSpace(u) && !u.StartsWith("-") && !u.StartsWith("/"));
            if (arg == null) return null;
            string prefix = _prefixes.FirstOrDefault(u => arg.StartsWith(u, StringComparison.OrdinalIgnoreCase));
            if (prefix != null) arg = arg.Substring(prefix.Length);
            arg = Uri.UnescapeDataString(arg).Trim('/');
            return new string(arg.Where(u => char.IsDigit(u) || u == '+' || u == '*' || u == '#').ToArray());
        }
    }
}

using System;
using Telvirex.TWS.GenericClass;
using RaldaNo;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// IGenericMonitor members of CMonitor (CGenericMonitors and the toolkit web service call them
    /// on every monitor), over the monitor's own devices, as
    /// in the SIP and Asterisk connectors.
    /// </summary>
    public partial class CMonitor
    {
        RaldaNo.EError IGenericMonitor.MakeCall2ForConference(string szDevice, string szTo)
        {
            return base.MakeCall2ForConference(szDevice, szTo, false);
        }

        RaldaNo.EError IGenericMonitor.MakeCall2WithIDForConference(string szDevice, string szTo, string id)
        {
            return base.MakeCall2WithIDForConference(szDevice, szTo, id, false);
        }

        RaldaNo.EError IGenericMonitor.MakeCallVideo(string szDevice, string szTo, EMediaType type, string ipAddress, string id)
        {
            Device device = GetDevice(szDevice);
            return device == null ? EError.FAIL : device.MakeCallVideo(szTo, (int)type, ipAddress, id);
        }

        /// <summary>
        /// A VTI SIP device is reset by resetting its monitor (a new ServiceCx to the switch).
        /// </summary>
        RaldaNo.EError IGenericMonitor.ResetSIPMonitor(string szDevice)
        {
            Device device = GetDevice(szDevice);
            if (device == null)
                return EError.ERROR_DEVICE_NOT_FOUND;
            device.ResetMonitor();
            return EError.NO_ERROR;
        }
    }
}

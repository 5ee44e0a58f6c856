using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// The constructors CDeviceList uses, over the generic device's ones, and other members Device
    /// calls.
    /// </summary>
    public partial class Device
    {
        /// <summary>Device names of the CCS and CTS configuration sets.</summary>
        private const string PRO_CCS2_Configuration = "PRO_CCS2";
        private const string CTS_Configuration = "CTS";

        public Device(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
            : base(szDevice, domain, deviceType, ref genericApplication)
        {
            InitVti();
        }

        public Device(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
            : base(user, device, domain, ref genericApplication)
        {
            InitVti();
        }

        /// <summary>
        /// The device of a phone queue: the queue's device, with the queue's guid for its events.
        /// </summary>
        public Device(CPhoneQueue phoneQueue, CDomain domain, ref CGenericApplication genericApplication)
            : base(phoneQueue.Device, domain, EServiceDeviceType.queue, ref genericApplication)
        {
            this.queueGuid = phoneQueue.Guid;
            InitVti();
        }

        /// <summary>The VTI state the parameterless constructor sets up.</summary>
        private void InitVti()
        {
            m_voiceOrders = new VoiceOrdersArgument();
            m_preOfferingAutoAnswer = true;
            m_disconnectAutoclear = false;
            m_pdu = new ROS();
            m_fakeNumberSDA = TWS_Context.CContext.Controllers.Parameters.GetValue<string>(CUseOfparameters.KEY_VTI_FAKENUMBERSDA, "");
            m_sendOnlyOneCCo = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(CUseOfparameters.KEY_VTI_SENDONLYONECCO, false);
        }

        /// <summary>Answers the offering call (run on its own task after an ENS asks for it).</summary>
        private void execAutoAnswer()
        {
            TelComArgument telCom = getOfferingTelCom();
            AnswerCall(ref telCom);
        }
    }
}

using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;

namespace Telvirex.TWS.Server.AST
{
    /// <summary>
    /// The constructors CDeviceList uses, over the generic device's ones.
    /// </summary>
    public partial class Device
    {
        public Device(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
            : base(szDevice, domain, deviceType, ref genericApplication)
        {
        }

        public Device(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
            : base(user, device, domain, ref genericApplication)
        {
        }

        /// <summary>
        /// The device of a phone queue: the queue's device, with the queue's guid for its events.
        /// </summary>
        public Device(CPhoneQueue phoneQueue, CDomain domain, ref CGenericApplication genericApplication)
            : base(phoneQueue.Device, domain, EServiceDeviceType.queue, ref genericApplication)
        {
            this.queueGuid = phoneQueue.Guid;
        }
    }
}

/*
 * Holds one DorsaLix.CForwardInfo value, exposed through ForwardInfo, which is marked as a
 * DataMember for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericForwardEvent
    {
        DorsaLix.CForwardInfo _forwardInfo;
        [DataMember]
        public DorsaLix.CForwardInfo ForwardInfo
        {
            get
            {
                return _forwardInfo;
            }
            set
            {
                _forwardInfo = value;
            }
        }
    }
}

/*
 * Call phase values; the Jabra manager sets incomming and oncall.
 */
using Interop.Plantronics;
using ZenvoTec.Enums;

namespace TelriVel
{
    public enum EState
    {
        none = 0,
        incomming,
        outgoing,
        oncall,
        onhold
    }


}

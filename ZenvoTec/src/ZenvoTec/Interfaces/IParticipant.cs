/*
 * Links one participant's contact to its generic connection.
 */
using Telvirex.TWS.GenericClass;

namespace ZenvoTec.Interfaces
{
    public interface IParticipant
    {
        CContactExt ContactExt { get; set; }

        CGenericConnection GenericConnection { get; set; }
    }
}

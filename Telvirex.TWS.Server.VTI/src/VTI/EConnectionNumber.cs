using System.ServiceModel;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using System.ServiceModel.Web;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary> Available connections </summary>
    public enum EConnectionNumber
    {
        /// <summary> first connection </summary>
        c1,
        /// <summary> Second connection </summary>
        c2
    };
}

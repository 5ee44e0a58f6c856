using System.ServiceModel;
using Telvirex.TWS.Constants;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.GenericServices.serveur;
using Telvirex.TWS.Interfaces;
using TWS_Logger;
using asnDATA;
using Telvirex.TWS.Constants.RequestCentre;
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

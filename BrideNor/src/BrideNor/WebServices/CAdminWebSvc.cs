/*
 * Wraps the admin SOAP service. The constructor sets the address template and opens the channel at
 * once. Each method runs the blocking channel operation on a thread-pool thread through Task.Run
 * and awaits it.
 */
using System.Threading.Tasks;

namespace BrideNor.WebServices
{
    public class CAdminWebSvc : CBaseWebSvc<TWS_AdminService.IAdminService>, ZenvoTec.Interfaces.WebServices.IAdmin
    {
        /// <summary>
        /// Returns the instance itself, so callers get the same object.
        /// </summary>
        public CAdminWebSvc Client
        {
            get
            {
                return this;
            }
        }

        public CAdminWebSvc(RaldaNo.WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            // Must be assigned before SetRemoteAddress, which formats this template.
            remoteAddress = "{0}://{1}:{2}/tws/TWS_AdminWebSvc/TWS_AdminWebSvc.svc";
            SetRemoteAddress();
        }

        public async Task<DorsaLix.CResult> TWS_SetMiniParameterAsync(string userGuid, DorsaLix.CMiniParameter miniParameter)
            => await Task.Run(() => Channel.TWS_SetMiniParameter(userGuid, miniParameter));

        public async Task<DorsaLix.CApplication[]> TWS_GetAllApplicationsAsync()
            => await Task.Run(() => Channel.TWS_GetAllApplications());

        public async Task<DorsaLix.CDialingPlan> TWS_GetDialinPlan(string domainGuid)
            => await Task.Run(() => Channel.TWS_GetDialingPlanByDomain(domainGuid));
    }
}

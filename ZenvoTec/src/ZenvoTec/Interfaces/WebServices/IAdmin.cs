/*
 * Admin web service calls, all asynchronous: save a user's mini parameter, list all applications,
 * and fetch a domain's dialing plan.
 */
using System.Threading.Tasks;
using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface IAdmin
    {
        Task<CResult> TWS_SetMiniParameterAsync(string userGuid, CMiniParameter miniParameter);

        Task<CApplication[]> TWS_GetAllApplicationsAsync();

        Task<CDialingPlan> TWS_GetDialinPlan(string domainGuid);
    }
}

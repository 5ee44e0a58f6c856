using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace TWS_RulesController
{
    /// <summary>
    /// Controller to handle users' Rules CRUD.
    /// </summary>
    public partial class CRulesController : TWS_Interfaces.IRulesController
    {
    }
}

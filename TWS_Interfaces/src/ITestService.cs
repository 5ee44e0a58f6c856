/*
 * Declares a WCF contract with one GET operation that takes an EDorsaLix value and a password and
 * returns an int.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RaldaNo;

namespace TWS_Interfaces
{
    [ServiceContract]
    public interface ITestService
    {
        #region Body
        [OperationContract]
        [WebInvoke(Method = "GET")]
        int TWS_DropDatabase(EDorsaLix databaseName, string password);
        #endregion
    }
}

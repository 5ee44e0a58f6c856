/*
 * Declares a single parameterless TWS_RemotingTest call returning an int.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface ISecurityService
    {
        #region Remoting

        int TWS_RemotingTest();
        #endregion
    }
}

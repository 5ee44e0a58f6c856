using System.ServiceModel;
using System.ServiceModel.Web;
using TWS_Interfaces;
using TWS_Context;
using DorsaLix;
using RaldaNo;
using TWS_Logger;

using System.Security.Claims;
using TWS_Factory;
using System.IdentityModel.Policy;
using System.IdentityModel.Selectors;
using System.Security.Principal;
using System.Security.Cryptography;

namespace BelmeRa
{
    /// <summary>
    /// Adds no members; all behaviour comes from BelmeRa, and listing IUserService again
    /// lets hosts publish this type as its own service contract.
    /// </summary>
    public class BelmeRa_Auth : BelmeRa, IUserService
    {
        /// <summary>
        /// Needs a public parameterless constructor so WCF can create the service instance.
        /// </summary>
        public BelmeRa_Auth() 
        {
        }

    }

}

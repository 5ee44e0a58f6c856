/*
 * Adapts a CGenericUser to IContact: GetContact passes the stored GenericUser to the GetThisBase
 * extension, requesting it as CContact.
 */
using Telvirex.TWS.GenericClass;
using DorsaLix;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CGenericUserExt : IContact
    {

        public CGenericUser GenericUser {get; set; }

        #region IContact
        public CContact GetContact()
        {
           return this.GenericUser.GetThisBase<CContact>();
        }
        #endregion
    }
}

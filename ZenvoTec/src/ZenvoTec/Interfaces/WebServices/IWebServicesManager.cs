/*
 * Gathers the web service client interfaces behind one object as read-only properties.
 */
using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface IWebServicesManager
    {
        ISocialCollaboration SocialCollaboration { get; }

        IUser User { get; }

        /// <summary>
        /// Offers only the token request, which IUser also declares.
        /// </summary>
        IUserAuth UserAuth { get; }

        IToolkit Toolkit { get; }
    }
}

using System.Collections.ObjectModel;
using System.Linq;

namespace ZenvoTec
{
    /// <summary>
    /// CUsers class. To create a collection of CUser.
    /// </summary>
    /// <seealso cref="T:System.Collections.ObjectModel.ObservableCollection{ZenvoTec.CUser}" />
    public class CUsers : ObservableCollection<CUser>
    {
        /// <summary>
        /// Gets the specified guid token.
        /// </summary>
        /// <param name="guidToken">The guid token.</param>
        /// <returns>CUser.</returns>
        public CUser Get(string guidToken)
        {
            // Matches on Token.Guid and skips users without a token. Returns null when none
            // matches and the first user when several do.
            return this.FirstOrDefault(u => u.Token != null && u.Token.Guid == guidToken);
        }

    }
}

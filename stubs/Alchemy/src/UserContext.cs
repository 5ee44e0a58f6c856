// Stand-in for the outside Alchemy WebSocket library: only what 046 reads.
using System.Net;

namespace Alchemy.Classes
{
    /// <summary>
    /// The context of one WebSocket client that Alchemy's server hands to its handlers.
    /// </summary>
    public class UserContext
    {
        /// <summary>
        /// Address of the connected client.
        /// </summary>
        public EndPoint ClientAddress { get; set; }
    }
}

// Stand-in for the outside AsterNET.ARI library, written from its callers in 017.
namespace AsterNET.ARI
{
    /// <summary>
    /// Where an Asterisk ARI server listens (its HTTP server, e.g. port 8088) and the ARI user
    /// to sign in with.
    /// </summary>
    public class StasisEndpoint
    {
        public StasisEndpoint(string host, int port, string username, string password, bool ssl = false)
        {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
            Ssl = ssl;
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Ssl { get; set; }

        /// <summary>Base address of the REST interface, e.g. http://host:8088/ari.</summary>
        public string AriEndPoint
        {
            get { return (Ssl ? "https" : "http") + "://" + Host + ":" + Port + "/ari"; }
        }
    }
}

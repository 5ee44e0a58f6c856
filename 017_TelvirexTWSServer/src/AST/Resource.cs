namespace Telvirex.TWS.Server.AST
{
    /// <summary>
    /// The connector's string resources (Resource.resx) stand nowhere in the repository and their
    /// names are scrambled. Only the called members are here, with values chosen here from their
    /// use: the Stasis application name of the main ARI client of each Asterisk (any name that no
    /// other ARI application uses; chosen here), and the two trace formats, written like those of
    /// the queue and voicemail providers.
    /// </summary>
    internal static class Resource
    {
        /// <summary>Stasis application of CASTProvider's own AriClient (chosen here).</summary>
        internal static string qxKTNjOajh479 { get { return "tws"; } }

        /// <summary>Trace of a StasisStart: application, channel id, first argument.</summary>
        internal static string qbqKb258ffED { get { return "OnStasisStartHandler {0} channel {1} args {2}"; } }

        /// <summary>Trace of a StasisEnd: application, channel, event type.</summary>
        internal static string uqaL1Nc5ahiy { get { return "StasisEndHandler {0} on channel {1} with {2}"; } }
    }
}

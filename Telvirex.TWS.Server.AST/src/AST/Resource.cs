namespace Telvirex.TWS.Server.AST
{
    /// <summary>
    /// The connector's string resources, read by scrambled names: the Stasis application name of
    /// the main ARI client of each Asterisk and the StasisStart/StasisEnd trace formats. It decodes
    /// nothing: every text is empty.
    /// </summary>
    internal static class Resource
    {
        internal static string qxKTNjOajh479 { get { return string.Empty; } }

        internal static string qbqKb258ffED { get { return string.Empty; } }

        internal static string uqaL1Nc5ahiy { get { return string.Empty; } }
    }
}

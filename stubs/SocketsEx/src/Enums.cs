// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// How messages are framed on the stream. Callers use several names for the same framing;
    /// they are aliases with the same value.
    /// </summary>
    public enum DelimiterType
    {
        /// <summary>
        /// No framing: each read is handed over as one message, and a send goes out as given.
        /// </summary>
        No = 0,

        /// <summary>
        /// The delimiter follows each message: added on send, taken off on receive.
        /// </summary>
        MessageTail = 1,
        Static = MessageTail,
        StaticDelimiter = MessageTail,
        STATICFXD = MessageTail,
        SPECIFICDELIMITER = MessageTail,
        // Same framing, with the one-zero-byte delimiter the caller passes.
        OneZero = MessageTail,

        /// <summary>
        /// Each message starts with a header: the delimiter, then the size of the whole packet
        /// (header included) on 3 bytes, most significant first (the format 041's client reads
        /// and writes on port 9002). A connection whose first bytes are not the delimiter (041's
        /// client on the JSON ports 9004/9014) has its messages ended by a zero byte instead: it
        /// sends each followed by the delimiter and "\0", and receives each followed by "\0".
        /// </summary>
        ExplicitMessageSize = 2
    }

    /// <summary>
    /// Encryption of a listener or connector. CryptServiceNoCompression is TLS, with the
    /// certificate given by the ICryptoService.
    /// </summary>
    public enum EncryptType
    {
        No = 0,
        NONE = No,
        etNone = No,
        NoEncryptionNoCompression = No,
        CryptServiceNoCompression = 1
    }

    /// <summary>
    /// Compression of each message of a listener or connector.
    /// </summary>
    public enum CompressionType
    {
        No = 0,
        NONE = No,
        ctNone = No,
        NoCompression = No,
        GZip = 1
    }

    /// <summary>
    /// Kind of host a connection belongs to.
    /// </summary>
    public enum HostType
    {
        Server,
        Client
    }
}

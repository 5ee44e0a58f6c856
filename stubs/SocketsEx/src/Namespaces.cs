// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
// Callers import these namespaces (036, 038, 046) but name no type from them; one internal type
// makes each namespace exist for their using directives.
namespace TWS_Sockets
{
    internal static class CNamespace
    {
    }
}

namespace TWS_Sockets.Data
{
    internal static class CNamespace
    {
    }
}

namespace Telvirex.TWS.Server.SocketsEx.Server
{
    internal static class CNamespace
    {
    }
}

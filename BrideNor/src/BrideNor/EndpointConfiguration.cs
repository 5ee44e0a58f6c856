/*
 * Names three service endpoint choices: basic HTTP, basic HTTPS and TCP bindings.
 */
namespace BrideNor
{
    internal enum EndpointConfiguration
    {

        BasicHttpBinding_HttpService,

        BasicHttpBinding_HttpsService,

        NetTcpBinding_TcpService,
    }
}

using System;
using System.Net;
using System.Net.Sockets;
using DorsaLix;
using TWS_Context;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// What every server program does first, done once for all the tests: the MongoDB stand-in on a
    /// free local port is the database, then TWS_Factory.CFactory.Init() hands CContext the program's
    /// own factory, from which CContext.Controllers builds every controller.
    /// </summary>
    internal static class ServerStart
    {
        static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);

        static ServerStart()
        {
            Server.Start();
            CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
            TWS_Factory.CFactory.Init();
        }

        /// <summary>Starts the database and the factory on the first call.</summary>
        public static void Init() { }

        /// <summary>
        /// Stores a token of the user, as a sign-in would (sign-in itself stays refused without a
        /// licence file), and gives its guid.
        /// </summary>
        public static string StoreToken(CContact user)
        {
            var token = new CToken { Guid = Guid.NewGuid().ToString(), UserGuid = user.Guid, DomainGuid = user.DomainGuid, DeliveryTime = DateTime.Now };
            Assert.True(CContext.Database.Save(token).Ok);
            return token.Guid;
        }

        /// <summary>A local TCP port free at the time of the call.</summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

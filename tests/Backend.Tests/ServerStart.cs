using System;
using DorsaLix;
using TWS_Context;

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

        public static int DatabasePort => Server.Port;

        /// <summary>
        /// Stores a token of the user, as a sign-in would (sign-in itself stays refused without a
        /// licence file), and gives its guid.
        /// </summary>
        public static string StoreToken(CContact user)
        {
            var token = new CToken { Guid = Guid.NewGuid().ToString(), UserGuid = user.Guid, DomainGuid = user.DomainGuid, DeliveryTime = DateTime.Now };
            CContext.Database.Save(token);
            return token.Guid;
        }
    }
}

extern alias srv;

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SYDENOR.SmartSPC;
using SYDENOR.SmartSPC.Models;
using SYDENOR.SmarrtSPC.Json;
using SYDENOR.SmarrtSPC.Rest;
using Xunit;

using Server = srv::SpcServer.Server;

namespace SYDENOR.SmartSPC.Tests
{
    /// <summary>
    /// The server stand-in, started in-process on a free loopback port from the seed.json beside
    /// the tests, and the client logged in to it as admin (SPC.HOST_URL and the auth headers set).
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        readonly Server _Server;

        public string HostUrl { get; }

        public ServerFixture()
        {
            HostUrl = string.Format("http://127.0.0.1:{0}/", FreePort());
            _Server = new Server(HostUrl, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));
            _Server.Start();
            Login();
        }

        /// <summary>
        /// Points SPC at this server and logs in as the program does: LoginData to api/login, then
        /// SPC.SetLogin with the reply.
        /// </summary>
        public void Login()
        {
            SPC.HOST_URL = HostUrl;
            string reply = RestService.PostMessage(HostUrl + "api/login", JsonService.Serialize(new LoginData { id = "admin", pw = "admin1234" }));
            LoginData user = JsonService.Deserialize<LoginData>(reply);
            SPC.SetLogin(user.vnd_svc_seq, user.id);
        }

        public void Dispose()
        {
            _Server.Stop();
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// SPC keeps its address and login in static fields, so the tests that use them run one after
    /// another in this collection against one server.
    /// </summary>
    [CollectionDefinition("SPC server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}

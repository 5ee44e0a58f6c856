using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BelteVel.StatsManager;
using BrideNor.WebServices;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// 023 BelteVel (statistics plug-in): the stats web API client it loads its figures with, and
    /// the choice of grouping for a date range (the rules that run without WPF).
    /// </summary>
    public class StatsTests
    {
        /// <summary>
        /// A one-request HTTP server on a free local port (over TcpListener: Mono's HttpListener
        /// keeps state between listeners of one process): answers with this status and JSON body,
        /// gives back the request line's path and query.
        /// </summary>
        sealed class COneShotServer
        {
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

            public COneShotServer()
            {
                _listener.Start();
                BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";
            }

            public string BaseUrl { get; }

            public async Task<string> ServeOnce(int status, string body)
            {
                try
                {
                    using (TcpClient client = await _listener.AcceptTcpClientAsync())
                    using (NetworkStream stream = client.GetStream())
                    {
                        var head = new StringBuilder();
                        while (!head.ToString().EndsWith("\r\n\r\n"))
                        {
                            int b = stream.ReadByte();
                            if (b < 0) break;
                            head.Append((char)b);
                        }
                        byte[] content = Encoding.UTF8.GetBytes(body);
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                        await stream.WriteAsync(reply, 0, reply.Length);
                        await stream.WriteAsync(content, 0, content.Length);
                        return head.ToString().Split(' ')[1];
                    }
                }
                finally
                {
                    _listener.Stop();
                }
            }
        }

        [Fact]
        public async Task StatsAreFetchedFromTheWebApiWithTheQueryFilters()
        {
            var server = new COneShotServer();
            var served = server.ServeOnce(200, "[{\"UserGuid\":\"u1\",\"CallDay\":3,\"N\":7,\"Success\":5,\"UnSuccess\":2}]");
            var client = new TWS_SELDAREXClient(server.BaseUrl, new System.Net.Http.HttpClient());

            var stats = await client.GetStatsAsync("tok", "2024-05-01T00:00:00", "2024-05-31T23:59:59", "u1,u2", null,
                SCallType.INCOMING.Value, SUserType.EXTERN.Value, null, SGroupBy.CALLDAY.Value, "dom", "u1");

            string request = Uri.UnescapeDataString(await served);
            Assert.StartsWith("/api/TWS_SELDAREX/GetStats?", request);
            Assert.Contains("usersGuid=u1,u2", request);
            Assert.Contains("callType=1", request);
            Assert.Contains("groupBy=CallDay", request);
            Assert.DoesNotContain("groupGuid", request);
            var data = stats.Single();
            Assert.Equal(3, data.CallDay);
            Assert.Equal(7, data.N);
            Assert.Equal(2, data.UnSuccess);
        }

        [Fact]
        public async Task AServiceErrorThrowsApiExceptionWithItsStatus()
        {
            var server = new COneShotServer();
            var served = server.ServeOnce(403, "\"denied\"");
            var client = new TWS_SELDAREXClient(server.BaseUrl, new System.Net.Http.HttpClient());

            var error = await Assert.ThrowsAsync<ApiException>(() => client.GetStatsAdminAuthorizationsAsync("tok"));
            await served;
            Assert.Equal(403, error.StatusCode);
            Assert.Equal("\"denied\"", error.Response);
        }

        [Fact]
        public void TheGroupingFollowsTheLengthOfTheRange()
        {
            // This week (Sunday to Saturday) by weekday, today by hour.
            Assert.Equal(SGroupBy.DAYOFWEEK, new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.THISWEEK).GetIdealGroup());
            Assert.Equal(SGroupBy.CALLHOUR, new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.TODAY).GetIdealGroup());

            var stats = new CStatsDatasExt(CStatsDatasExt.ETimeIndicators.TODAY);
            stats.SetDates(new DateTime(2024, 5, 1), new DateTime(2024, 5, 10, 23, 59, 59), CStatsDatasExt.ETimeIndicators.NONE);
            Assert.Equal(SGroupBy.CALLDAY, stats.GetIdealGroup());
            stats.SetDates(new DateTime(2024, 1, 15), new DateTime(2024, 2, 20), CStatsDatasExt.ETimeIndicators.NONE);
            Assert.Equal(SGroupBy.MONTH, stats.GetIdealGroup());
            stats.SetDates(new DateTime(2022, 1, 1), new DateTime(2024, 1, 1), CStatsDatasExt.ETimeIndicators.NONE);
            Assert.Equal(SGroupBy.YEAR, stats.GetIdealGroup());
        }
    }
}

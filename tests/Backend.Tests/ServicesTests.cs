using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using BelneVel.SMS;
using DorsaLix;
using RaldaNo;
using Telvirex.Script;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.TWS_GenericServices.Lib;
using TWS_Context;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The cleaning service's jobs (029) over the MongoDB stand-in, with the settings at their
    /// defaults; the SMS gateway clients (026) against a one-request HTTP(S) listener started in
    /// the test on a free local port (the gateway address is the SMS data's host); the call-rules
    /// script (043) reading a call's details.
    /// CContext is process-wide and its controllers are built once: these tests use the fake factory
    /// and database that ContextTests sets up (its parameters answer each read with its default).
    /// </summary>
    public class ServicesTests
    {
        static ServicesTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ContextTests).TypeHandle);
        }

        static CDocument Doc(string owner, EActionType type, double daysAgo)
        {
            var doc = new CDocument { OwnerGuid = owner, ActionType = type, CreateOn = DateTime.Now.AddDays(-daysAgo) };
            Assert.True(CContext.Database.Save(doc).Ok);
            return doc;
        }

        static string User()
        {
            string guid = System.Guid.NewGuid().ToString();
            Assert.True(CContext.Database.Save(new CContact { Guid = guid, IsUser = true }).Ok);
            return guid;
        }

        static string[] Left(string owner) => CContext.Database.Queryable<CDocument>().Where(d => d.OwnerGuid == owner).Select(d => d.Guid).ToArray();

        [Fact]
        public void CallLogCleaningSparesTheThirtyNewestAndRemovesOlderExpiredCallLogs()
        {
            string user = User();
            var recent = Enumerable.Range(0, 3).Select(i => Doc(user, EActionType.CallLog, 1 + i * 0.01)).ToList();
            var old = Enumerable.Range(0, 32).Select(i => Doc(user, EActionType.CallLog, 40 + i * 0.01)).ToList();
            var oldNote = Doc(user, EActionType.NOTE, 400);

            new CClean_CallLog().Clean();

            // Newest first, the 30 kept are the 3 recent ones and the 27 newest expired ones.
            var expected = recent.Concat(old.Take(27)).Select(d => d.Guid).Concat(new[] { oldNote.Guid });
            Assert.Equal(expected.OrderBy(g => g), Left(user).OrderBy(g => g));
        }

        [Fact]
        public void ChatCleaningRemovesConversationsPastTheThreeHundredNewestOnlyWhenOlderThanHalfAYear()
        {
            string user = User();
            var chats = Enumerable.Range(0, 300).Select(i => Doc(user, EActionType.CHAT, 100 + i * 0.01)).ToList();
            var recentBeyond = Doc(user, EActionType.CHAT, 150);
            var oldBeyond = Doc(user, EActionType.CHAT, 200);
            var oldCall = Doc(user, EActionType.CallLog, 201);

            new CClean_Chat().Clean();

            var left = Left(user);
            Assert.Equal(302, left.Length);
            Assert.DoesNotContain(oldBeyond.Guid, left);
            Assert.Contains(recentBeyond.Guid, left);
            Assert.Contains(oldCall.Guid, left);
        }

        [Fact]
        public void MailCleaningKeepsTheFiveNewestVoiceMailsAndRemovesOlderOnesPastAYear()
        {
            string user = User();
            var mails = Enumerable.Range(0, 7).Select(i => Doc(user, i % 2 == 0 ? EActionType.PBXVOICEMAIL : EActionType.TWSVOICEMAIL, 400 + i)).ToList();
            var young = Doc(user, EActionType.TWSVOICEMAIL, 300);
            var oldSms = Doc(user, EActionType.SMS, 500);

            new CClean_Mail().Clean();

            // young and the 4 newest old mails make the 5 kept; the 3 oldest go.
            var expected = mails.Take(4).Concat(new[] { young, oldSms }).Select(d => d.Guid);
            Assert.Equal(expected.OrderBy(g => g), Left(user).OrderBy(g => g));
        }

        [Fact]
        public void PresenceCleaningRemovesHistoryOlderThanHalfAYear()
        {
            var old = new CPresenceHistory { Guid = System.Guid.NewGuid().ToString(), ConnectedTime = DateTime.Now.AddDays(-181) };
            var recent = new CPresenceHistory { Guid = System.Guid.NewGuid().ToString(), ConnectedTime = DateTime.Now.AddDays(-179) };
            CContext.Database.Save(old);
            CContext.Database.Save(recent);

            new CClean_Presence().Clean();

            var left = CContext.Database.Queryable<CPresenceHistory>().Select(p => p.Guid).ToArray();
            Assert.DoesNotContain(old.Guid, left);
            Assert.Contains(recent.Guid, left);
        }

        [Fact]
        public void StatsCleaningRemovesCallsStartedMoreThanThreeYearsAgo()
        {
            var old = new CCallHistory { Guid = System.Guid.NewGuid().ToString(), TimeStart = DateTime.Now.AddDays(-1096) };
            var recent = new CCallHistory { Guid = System.Guid.NewGuid().ToString(), TimeStart = DateTime.Now.AddDays(-1000) };
            CContext.Database.Save(old);
            CContext.Database.Save(recent);

            new CClean_Stats().Clean();

            var left = CContext.Database.Queryable<CCallHistory>().Select(p => p.Guid).ToArray();
            Assert.DoesNotContain(old.Guid, left);
            Assert.Contains(recent.Guid, left);
        }

        [Fact]
        public void TokenCleaningRemovesUnassignedTokensAfterThreeMinutes()
        {
            var stale = new CToken { DeliveryTime = DateTime.Now.AddMinutes(-4) };
            var fresh = new CToken { DeliveryTime = DateTime.Now.AddMinutes(-2) };
            var assigned = new CToken { UserGuid = "someone", DeliveryTime = DateTime.Now.AddDays(-1) };
            foreach (var token in new[] { stale, fresh, assigned }) Assert.True(CContext.Database.Save(token).Ok);

            new CClean_Token().Clean();

            var left = CContext.Database.Queryable<CToken>().Select(t => t.Guid).ToArray();
            Assert.DoesNotContain(stale.Guid, left);
            Assert.Contains(fresh.Guid, left);
            Assert.Contains(assigned.Guid, left);
        }

        [Fact]
        public void PollingRemovesCompletedDocumentsTwoYearsPastTheirEndWithTheirFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "polling-" + System.Guid.NewGuid());
            Directory.CreateDirectory(folder);
            CDocument Media(string state, double daysSinceEnd)
            {
                string path = Path.Combine(folder, System.Guid.NewGuid() + ".wav");
                File.WriteAllText(path, "x");
                var doc = new CDocument { OwnerGuid = "polling", MediaFile = new CMediaFile { State = state, Directory = folder, Path = path, DateEnd = DateTime.Now.AddDays(-daysSinceEnd) } };
                Assert.True(CContext.Database.Save(doc).Ok);
                return doc;
            }
            var expired = Media(EMailMessageState.Completed.ToString(), 731);
            var young = Media(EMailMessageState.Completed.ToString(), 729);
            var notCompleted = Media(EMailMessageState.SENT.ToString(), 900);

            // The step the polling loop runs each minute (files of media and downloads).
            typeof(CPollingManagerSvc).GetMethod("PollingCleaningFiles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new CPollingManagerSvc(), null);

            Assert.Equal(new[] { young.Guid, notCompleted.Guid }.OrderBy(g => g), Left("polling").OrderBy(g => g));
            Assert.False(File.Exists(expired.MediaFile.Path));
            Assert.True(File.Exists(young.MediaFile.Path) && File.Exists(notCompleted.MediaFile.Path));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SmsEagleSendsTheMessageToTheFirstNumberAndReadsBackItsId()
        {
            using (var gateway = new CGateway(true, "OK;ID=[123]\n"))
            {
                var sms = new SMSData { host = gateway.Host, username = "user", password = "p&ss", mobileNumbers = new[] { "+33600000001", "+33600000002" }, textContent = "Hello there" };

                new CSMSEagle().SendSMS(sms);

                Assert.StartsWith("GET /http_api/send_sms?", gateway.Request);
                var query = gateway.Query;
                Assert.Equal("user", query["login"]);
                Assert.Equal("p&ss", query["pass"]);
                Assert.Equal("+33600000001", query["to"]);
                Assert.Equal("Hello there", query["message"]);
                Assert.Equal("OK", sms.statuscode);
                Assert.Equal("[123]", sms.smsid);
            }
        }

        [Fact]
        public void SmsEagleUnreadMessagesAreReadFromTheCsvReplyPastItsHeader()
        {
            string csv = "originator;receivingdatetime;destination;sender_number;sendingdatetime;modem;delrequested;reportstatus;SMS;id;udh;sender_name;processed_timestamp;sms_group_id\n"
                + "x;2020-01-31 14:05:09;d;+33611111111;s;1;0;0;First one;17;;n;p;g\n"
                + "x;2020-02-01 08:00:00;d;+33622222222;s;1;0;0;Second;18;;n;p;g\n";
            using (var gateway = new CGateway(true, csv))
            {
                var result = new CSMSEagle().GetUnreadSMS(new SMSData { host = gateway.Host, username = "u", password = "p" });

                Assert.StartsWith("GET /http_api/get_sms?", gateway.Request);
                Assert.Equal(2, result.Result.Length);
                Assert.Equal("+33611111111", result.Result[0].mobileNumbers[0]);
                Assert.Equal("17", result.Result[0].smsid);
                Assert.Equal(new DateTime(2020, 1, 31, 14, 5, 9), result.Result[0].sendAt);
                Assert.Equal("Second", result.Result[1].textContent);
            }
        }

        [Fact]
        public void EcoSmsSendsASoapRequestAndKeepsTheGatewaySmsId()
        {
            using (var gateway = new CGateway(false, EcoReply("NoError")))
            {
                var sms = new SMSData { host = gateway.Host, password = "access-code", mobileNumbers = new[] { "0600000001", "0600000002" }, textContent = "Bonjour" };

                var result = new CEcoSMS().SendSMS(sms);

                Assert.StartsWith("POST /api/v1/web/ecoSms.php", gateway.Request);
                Assert.Contains("ecoSmsService#smsSend", gateway.Request);
                Assert.Contains(">access-code</code>", gateway.Request);
                Assert.Contains(">Bonjour</sms>", gateway.Request);
                Assert.Contains(">0600000002</mobile>", gateway.Request);
                Assert.True(result.Ok);
                Assert.Equal("42", sms.smsid);
                Assert.Equal("NoError", sms.statuscode);
            }
        }

        [Fact]
        public void EcoSmsReportsTheGatewayErrorCode()
        {
            using (var gateway = new CGateway(false, EcoReply("BadCode")))
            {
                var sms = new SMSData { host = gateway.Host, password = "wrong", mobileNumbers = new[] { "0600000001" }, textContent = "x" };

                var result = new CEcoSMS().SendSMS(sms);

                Assert.False(result.Ok);
                Assert.Equal("Error sending SMS: BadCode", result.ErrorMessage);
                Assert.Null(sms.smsid);
            }
        }

        [Fact]
        public void RulesScriptTakesTheCallDetailsFromTheChosenConnectionOfTheCCo()
        {
            var cco = new CGenericCCo { m_ccoId = "cco-1", m_ccoState = ECCoState.RINGING };
            cco.m_Connections[0] = new CGenericConnection { m_connectionId = "c-0", m_deviceNumber = "100" };
            cco.m_Connections[1] = new CGenericConnection
            {
                m_connectionId = "c-1", m_deviceNumber = "201", m_userGuid = "user-1", m_connectionDirection = EConnectionDirection.Incoming,
                m_Users = new[] { new CGenericUser { m_publicUserNumber = "0612345678" } },
                genericLastRedirectedUser = new CGenericUser { m_publicUserNumber = "202" },
            };
            var script = new TWS_MainScriptRUL();

            script.ScriptGetParameters(1, cco);

            Assert.Equal("cco-1", script.CcoId);
            Assert.Equal(ECCoState.RINGING.ToString(), script._state);
            Assert.Equal("201", script._device);
            Assert.Equal("c-1", script.ConnectionId);
            Assert.Equal(EConnectionDirection.Incoming.ToString(), script._cnDir);
            Assert.Equal("0612345678", script._callerNber);
            Assert.Equal("202", script._contactNberWhoDivert);
            Assert.Equal("user-1", script._userGuid);
        }

        [Fact]
        public void RulesScriptKeepsTheCallerItKnewWhenTheConnectionNamesNoUsers()
        {
            var cco = new CGenericCCo { m_ccoId = "cco-2", m_ccoState = ECCoState.RINGING };
            cco.m_Connections[0] = new CGenericConnection { m_connectionId = "c-2", m_deviceNumber = "203", m_Users = null, genericLastRedirectedUser = new CGenericUser { m_publicUserNumber = "204" } };
            var script = new TWS_MainScriptRUL { _callerNber = "0699999999", _contactNberWhoDivert = "205" };

            script.ScriptGetParameters(0, cco);

            Assert.Equal("c-2", script.ConnectionId);
            Assert.Equal("0699999999", script._callerNber);
            Assert.Equal("205", script._contactNberWhoDivert);
        }

        static string EcoReply(string code) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
            + "<ns1:smsSendResponse xmlns:ns1=\"http://www.ecosms.fr\"><smsStatusResponse><smsStatus xmlns=\"http://www.ecosms.fr\"><sms_id>42</sms_id><status><code>" + code + "</code></status></smsStatus></smsStatusResponse></ns1:smsSendResponse>"
            + "</soap:Body></soap:Envelope>";

        /// <summary>
        /// A gateway that answers one HTTP request (over TLS when asked, with a self-signed localhost
        /// certificate) with the given body, and keeps the request it got.
        /// </summary>
        internal sealed class CGateway : IDisposable
        {
            readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            readonly Task<string> _served;
            readonly RemoteCertificateValidationCallback _previous = ServicePointManager.ServerCertificateValidationCallback;

            public CGateway(bool tls, string body)
            {
                _listener.Start();
                if (tls) ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                _served = Task.Run(() => Serve(tls, body));
            }

            public string Host => "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;

            public string Request => _served.Wait(TimeSpan.FromSeconds(20)) ? _served.Result : null;

            public Dictionary<string, string> Query =>
                Request.Split(' ')[1].Split(new[] { '?' }, 2)[1].Split('&').Select(p => p.Split(new[] { '=' }, 2))
                    .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));

            string Serve(bool tls, string body)
            {
                using (var client = _listener.AcceptTcpClient())
                {
                    Stream stream = client.GetStream();
                    if (tls)
                    {
                        var ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(new X509Certificate2(Convert.FromBase64String(Certificate), "test"), false, SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    var request = new StringBuilder();
                    var buffer = new byte[8192];
                    while (!request.ToString().Contains("\r\n\r\n"))
                    {
                        int n = stream.Read(buffer, 0, buffer.Length);
                        if (n == 0) break;
                        request.Append(Encoding.UTF8.GetString(buffer, 0, n));
                    }
                    string head = request.ToString().Substring(0, request.ToString().IndexOf("\r\n\r\n") + 4);
                    var length = head.Split(new[] { "\r\n" }, StringSplitOptions.None).FirstOrDefault(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                    if (head.IndexOf("Expect: 100-continue", StringComparison.OrdinalIgnoreCase) >= 0)
                        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
                    int bodyLength = length == null ? 0 : int.Parse(length.Split(':')[1].Trim());
                    while (Encoding.UTF8.GetByteCount(request.ToString()) - Encoding.UTF8.GetByteCount(head) < bodyLength)
                    {
                        int n = stream.Read(buffer, 0, buffer.Length);
                        if (n == 0) break;
                        request.Append(Encoding.UTF8.GetString(buffer, 0, n));
                    }
                    byte[] reply = Encoding.UTF8.GetBytes(body);
                    byte[] replyHead = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(replyHead, 0, replyHead.Length);
                    stream.Write(reply, 0, reply.Length);
                    stream.Flush();
                    return request.ToString();
                }
            }

            public void Dispose()
            {
                ServicePointManager.ServerCertificateValidationCallback = _previous;
                _listener.Stop();
            }

            /// <summary>Self-signed certificate for CN=localhost (PKCS#12, password "test").</summary>
            const string Certificate =
            "MIIJSQIBAzCCCQ8GCSqGSIb3DQEHAaCCCQAEggj8MIII+DCCA68GCSqGSIb3DQEHBqCCA6AwggOcAgEAMIIDlQYJKoZIhvcNAQcB" +
            "MBwGCiqGSIb3DQEMAQMwDgQIU/Y9zEu+zz0CAggAgIIDaLLtSwxnrke90OAyPueVEL6lJVbo8vtwAOdafob+e7jrMd6ZZqiQOCR6" +
            "QmFKTr4eg4c9NcerSXlj8TW7MYONxUtNaFhWYlKYEf8+jy3T5H1zNX2juwHUBPPu4lXtDxXhSR2q5PrCX+HwQh054/My8EN/B6q7" +
            "gk3e+9gZkTajLEYfLd37H0oAH5QMqcMN/CjYigtdJS/Qu8cQtVFnQScfA0XtvDgi9yoB+bJ4LbG3FHaOrrZ1TL7wgjqXwlhDHgZe" +
            "8QWM2alxNIB0S/WT6Har/8ULcgzzLwZhUfGKX936LVlLENxaXwqpoBZpk59b+wNDh39sSeyW8bIo3OuErycbnLyqMqOg5K6UPejt" +
            "ldy/MwhGBvW/MPNoSx2LZX0NJ9jLFfKwNetuDgMYYDnaXinq6RxGYYyeO1rQiIw1lRqdiaRF2l9m3zwpU1ud9TVjJ+6wTteHK1Uv" +
            "iEOx1yca/rLrRyG0xqCb8uHuQv+PSJbtiT4A4CvzfM+3FEYH3xhjHuTXw/kSEYETK82cVdPMncfSGqPoU1Mcsok0fGiLB1J6IxYg" +
            "pEYI3RDfpX1UpsFn22X05Mmro2Mvyd1JZCVsAoqmzprR0Bwql76Coe9ZXEGcD5nhUz6N3LZoKPCouuKT9FQr2VBMAOokTcrgNyCF" +
            "D83mLLn6Zlr5N7QwlSFNoWa/OqWJl8hzLxZPlMqG3FX4bxYYJUZgkBQde7j9PwRGpyU7XhkDYN2vkycR9eX25z7NdZc87NUOvBEo" +
            "WrR9ceIgb70u3eJwUwPD5ViaHWsqvKmQc4FJW6uUFiv+Q1k9is7eESXzM4VcXnB3giSySqxWuNxIcyqPA6veERV9ce4mzWP2g7YE" +
            "DvCxv9HyzKHo9ptHZidEVgNaRsZHgz0MHIAPIKIphSSwRHfdZY7snjSPraHGJgtnyJXlKxELxwwEcGewU1YKXEF4oYnM9vnG5+0E" +
            "xmgpmhPcnSvuJzqgUodg1EJyU6QnLN6auzRpAAikwVQ1LsAiytgcsaePQOVEYJKLk1S48gWlQag7AM8R+Gr7XFMaQf4X0zmOnuw5" +
            "VM8W8eXFRIvD3KWxh8hAH/KgsysJ63jAnyynq8HKehC4bHy89UtvuhK3WRyBumUljyVaWU0sUV44aFeB1RIHg/s7YZOiQn7xTJ8x" +
            "A7cyFgnQMIIFQQYJKoZIhvcNAQcBoIIFMgSCBS4wggUqMIIFJgYLKoZIhvcNAQwKAQKgggTuMIIE6jAcBgoqhkiG9w0BDAEDMA4E" +
            "CIBaC2H1dggxAgIIAASCBMj5eYvBHekPdKXdCX5iM1EEipU9b4vpGdarVHbktYEAFzydfIOXP2SSS+cFjX1mX+7yxe3H4MgKpXbu" +
            "mw8/ky28Z6TfpIta8TjHX/+YXBp/bpY///E0OKCFbzWX9hRzuISsRfbHTr+O8bohlVrgQttRcDjN8dVJrKtXSLf/sHlNbyS0UzGI" +
            "zM92ler6ReySO66lemwBI14KD8/SIUyznP82iktIMzd3NecLZMHkAyF/WGlBEEmUKnXaBYC+G6VdSUEFCkYBLpR4NdFpLTTG1/EA" +
            "IluFRoW4sdE/lM+MzdjC3A1T/t5pGtYlahRCvHgDqx1e2+CftCp/bXT3MF2A11rsBu4FBkz0eSQYb8xD+N+m2v2UbaQbSz1/yYXV" +
            "MnmmpwW2F6iH6oHQ5McqUsMg0BBf5mEGw8w7+4VfYDhI4SVR14//jGU/SkFmpNqgfuHiKx2YfShW5yBnIFW4IZ9v7VDTzBgtlx0B" +
            "w/Cy9S58NJEtKTMJl7eVt7hSsU2SQkVXKNQJRKLG0H1cYnj0MoeVDFtwR8FOzRoR/DKIsSU6q57Gv092HSV4qwPlnm5a3AZxaY4r" +
            "seVv1NEg5ktf4FhbiDA3jBHfJPPBUU2IljXCxmNcKgwct8+OnCCzIshrKj70sLapnZX2XQl7QA0BXxSz0khz/bhB8Xjha5D+zCYC" +
            "oyUPAHderRZQzZ3DeawMJf6sjkd6aQq8XSAX6HrmOrayldZcqcl24sCPj8krkGyMU3W8WxrC8+EJ3iFzOOakcVV+e7IpvTvwu9Cz" +
            "L793PJwsiWdXep5wkwCCGzpadAv5pClD0jZKkcFMfpFqaxUtWKJm03jJ4DOSb8ClAq9Rtg4n9A+RwVwEA1bb2zDXbKFbxSDah8JX" +
            "cetVkpEWL+IEbwJ+h3DCHVEl3YIBLvdfRmlYC2MGDXNt2Eul01qE95HiiXkWu5SGYhug6rGmLeRVoL3tpDcopfSq6z63KCqxlVMP" +
            "o/BMH2OWu6UCyNJ9a07hSAO77V8qUUHndFm66Y7MHrr5vA0kOaY7tvsSMP10n4q0VRnbvWuDjn093Jj6oNm018tf9koxFAcuCfE1" +
            "/y4qAJkN09V4N7RUiptRB4grgUuw+YTIi2xZs7gdr0WPtTKQ/2NEmAldG/SRqISHa0WK/QcEAZc9ZYTna7lg2GtRK60mGd5xYRP2" +
            "VVBOYV3lNTNoOspqBzG8o7HfOZmR9Sp7W9wSI89BCzeuzwL9ZpLvMK3DYYE7TDW9/oSWe+LfGAFroAI+bRE9fqqpJj/wpjJNshIt" +
            "5DlceUaBCk75FaCeADr2xTrbynaTxiCPqEpXO8CK1Q1+a3FXKKhbdYVd1NH8X6CwKtQ6l35EwjkuOku3yxT8bcERot28DSflGbUX" +
            "OgQlyavaZb7JNfqKj0xI5HyZtUhoxR6qu3li1PxjMx0flNxrJX3aTDBuVazm0NeOjQ76zFqBom+twNktr5zz4C08LW4hoayoTt73" +
            "0TgZ1F8r3CPco5DETxEpcHZ6kf+1oc9O8C6TPEXoE/i5rnrSfYnVezrZyYSMjeZd8ixNgv6P2rKQykNynXDx9mGoYvbIPyMz3dTg" +
            "EjNwJwQuGUK/v+8yJs98GRyDztQl4xBcbaMnsfuohlGjaPLz6Cb6bUQxJTAjBgkqhkiG9w0BCRUxFgQU4SUlzj3n665ztYQ7YB6y" +
            "Fvgikb4wMTAhMAkGBSsOAwIaBQAEFH4X64w/UUe1q3OLClW8+4UgYlPSBAi3vDuQ1y+IxAICCAA=";
        }

        [Fact]
        public void MailCleaningLeavesTheMediaFilesOnDiskWhenTheirDeletionIsOff()
        {
            string user = User();
            for (int i = 0; i < 5; i++) Doc(user, EActionType.TWSVOICEMAIL, 1 + i);
            string path = Path.Combine(Path.GetTempPath(), "mail-" + System.Guid.NewGuid() + ".wav");
            File.WriteAllText(path, "x");
            var old = new CDocument { OwnerGuid = user, ActionType = EActionType.TWSVOICEMAIL, CreateOn = DateTime.Now.AddDays(-400), MediaFile = new CMediaFile { Path = path } };
            Assert.True(CContext.Database.Save(old).Ok);

            new CClean_Mail().Clean();

            // The record goes; its file stays, as the media-files setting is off by default.
            Assert.DoesNotContain(old.Guid, Left(user));
            Assert.False(System.Threading.SpinWait.SpinUntil(() => !File.Exists(path), 1000));
            File.Delete(path);
        }
    }
}

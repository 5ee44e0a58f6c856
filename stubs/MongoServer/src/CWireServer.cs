// Stand-in for a MongoDB server, for this project's tests and runs: the TCP side of the wire protocol
// (OP_MSG, and the legacy OP_QUERY/OP_REPLY the driver may use for its first handshake).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;

namespace MongoServer
{
    public class CWireServer
    {
        const int OP_REPLY = 1;
        const int OP_QUERY = 2004;
        const int OP_MSG = 2013;

        private readonly TcpListener _listener;
        private readonly CCommands _commands = new CCommands();
        private int _requestId;
        private int _connectionId;

        public CWireServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>The port listened on (useful when 0 was given).</summary>
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            var thread = new Thread(AcceptLoop) { IsBackground = true, Name = "MongoServer accept" };
            thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                int id = Interlocked.Increment(ref _connectionId);
                var thread = new Thread(() => Serve(client, id)) { IsBackground = true, Name = "MongoServer conn " + id };
                // A connection that comes while the runtime shuts down gets no thread: the loop ends.
                try { thread.Start(); }
                catch (Exception) { client.Close(); return; }
            }
        }

        private void Serve(TcpClient client, int connectionId)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                client.NoDelay = true;
                try
                {
                    while (true)
                    {
                        byte[] header = ReadExactly(stream, 16);
                        if (header == null) return;
                        int length = BitConverter.ToInt32(header, 0);
                        int requestId = BitConverter.ToInt32(header, 4);
                        int opCode = BitConverter.ToInt32(header, 12);
                        byte[] body = ReadExactly(stream, length - 16);
                        if (body == null) return;

                        byte[] reply = null;
                        if (opCode == OP_MSG)
                            reply = HandleMsg(body, requestId, connectionId);
                        else if (opCode == OP_QUERY)
                            reply = HandleQuery(body, requestId, connectionId);
                        else
                            Console.Error.WriteLine("MongoServer: opCode {0} not handled", opCode);
                        if (reply != null)
                            stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }

        private byte[] HandleMsg(byte[] body, int requestId, int connectionId)
        {
            uint flags = BitConverter.ToUInt32(body, 0);
            int end = body.Length - ((flags & 1) != 0 ? 4 : 0);
            int pos = 4;
            BsonDocument command = null;
            var sequences = new List<KeyValuePair<string, BsonArray>>();
            while (pos < end)
            {
                byte kind = body[pos++];
                if (kind == 0)
                {
                    int size = BitConverter.ToInt32(body, pos);
                    command = ReadDocument(body, pos, size);
                    pos += size;
                }
                else
                {
                    int size = BitConverter.ToInt32(body, pos);
                    int sectionEnd = pos + size;
                    pos += 4;
                    int nameEnd = Array.IndexOf(body, (byte)0, pos);
                    string identifier = Encoding.UTF8.GetString(body, pos, nameEnd - pos);
                    pos = nameEnd + 1;
                    var docs = new BsonArray();
                    while (pos < sectionEnd)
                    {
                        int docSize = BitConverter.ToInt32(body, pos);
                        docs.Add(ReadDocument(body, pos, docSize));
                        pos += docSize;
                    }
                    sequences.Add(new KeyValuePair<string, BsonArray>(identifier, docs));
                }
            }
            foreach (var sequence in sequences)
                command[sequence.Key] = sequence.Value;

            string db = command.GetValue("$db", "admin").AsString;
            BsonDocument response = _commands.Execute(db, command, connectionId);

            // moreToCome: an unacknowledged write, no reply expected.
            if ((flags & 2) != 0) return null;

            byte[] doc = response.ToBson();
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(16 + 4 + 1 + doc.Length);
            writer.Write(Interlocked.Increment(ref _requestId));
            writer.Write(requestId);
            writer.Write(OP_MSG);
            writer.Write((uint)0);
            writer.Write((byte)0);
            writer.Write(doc);
            writer.Flush();
            return output.ToArray();
        }

        private byte[] HandleQuery(byte[] body, int requestId, int connectionId)
        {
            int pos = 4;
            int nameEnd = Array.IndexOf(body, (byte)0, pos);
            string fullCollectionName = Encoding.UTF8.GetString(body, pos, nameEnd - pos);
            pos = nameEnd + 1 + 8;
            int size = BitConverter.ToInt32(body, pos);
            BsonDocument query = ReadDocument(body, pos, size);
            if (query.ElementCount > 0 && query.GetElement(0).Name == "$query")
                query = query[0].AsBsonDocument;

            string db = fullCollectionName.Substring(0, fullCollectionName.IndexOf('.'));
            BsonDocument response = _commands.Execute(db, query, connectionId);

            byte[] doc = response.ToBson();
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(16 + 20 + doc.Length);
            writer.Write(Interlocked.Increment(ref _requestId));
            writer.Write(requestId);
            writer.Write(OP_REPLY);
            writer.Write(0);
            writer.Write(0L);
            writer.Write(0);
            writer.Write(1);
            writer.Write(doc);
            writer.Flush();
            return output.ToArray();
        }

        private static BsonDocument ReadDocument(byte[] buffer, int offset, int size)
        {
            using (var memory = new MemoryStream(buffer, offset, size))
            using (var reader = new BsonBinaryReader(memory))
            {
                return BsonSerializer.Deserialize<BsonDocument>(reader);
            }
        }
    }
}

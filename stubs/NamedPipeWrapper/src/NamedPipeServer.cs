// Stand-in for the outside NamedPipeWrapper library (not served): only the members 021's
// remote-access client uses. Messages cross the pipe as UTF-8 text lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace NamedPipeWrapper
{
    public delegate void ConnectionEventHandler<TRead, TWrite>(NamedPipeConnection<TRead, TWrite> connection);
    public delegate void ConnectionMessageEventHandler<TRead, TWrite>(NamedPipeConnection<TRead, TWrite> connection, TRead message);
    public delegate void PipeExceptionEventHandler(Exception exception);

    /// <summary>
    /// A server on one pipe name: each client that connects gets a connection; PushMessage writes
    /// to every connected client.
    /// </summary>
    public class NamedPipeServer<TReadWrite>
    {
        private readonly string _pipeName;
        private volatile bool _shouldKeepRunning;
        private NamedPipeServerStream _waiting;
        private int _nextId;

        /// <summary>
        /// The connected clients; a connection leaves the list when it closes.
        /// </summary>
        public readonly List<NamedPipeConnection<TReadWrite, TReadWrite>> _connections = new List<NamedPipeConnection<TReadWrite, TReadWrite>>();

        public event ConnectionEventHandler<TReadWrite, TReadWrite> ClientConnected;
        public event ConnectionEventHandler<TReadWrite, TReadWrite> ClientDisconnected;
        public event ConnectionMessageEventHandler<TReadWrite, TReadWrite> ClientMessage;
        public event PipeExceptionEventHandler Error;

        public NamedPipeServer(string pipeName)
        {
            _pipeName = pipeName;
        }

        public void Start()
        {
            _shouldKeepRunning = true;
            new Thread(listen) { IsBackground = true, Name = "NamedPipeServer " + _pipeName }.Start();
        }

        public void PushMessage(TReadWrite message)
        {
            NamedPipeConnection<TReadWrite, TReadWrite>[] connections;
            lock (_connections) connections = _connections.ToArray();

            foreach (var connection in connections) connection.PushMessage(message);
        }

        /// <summary>
        /// Stops accepting clients and closes every connection.
        /// </summary>
        public void Stop()
        {
            _shouldKeepRunning = false;

            NamedPipeConnection<TReadWrite, TReadWrite>[] connections;
            lock (_connections) connections = _connections.ToArray();
            foreach (var connection in connections) connection.Close();

            try { _waiting?.Dispose(); } catch (Exception) { }
        }

        private void listen()
        {
            while (_shouldKeepRunning)
            {
                try
                {
                    _waiting = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    _waiting.WaitForConnection();
                    if (!_shouldKeepRunning) { _waiting.Dispose(); break; }

                    var connection = new NamedPipeConnection<TReadWrite, TReadWrite>(Interlocked.Increment(ref _nextId), _pipeName, _waiting);
                    _waiting = null;
                    connection.ReceiveMessage += (c, m) => ClientMessage?.Invoke(c, m);
                    connection.Disconnected += onDisconnected;
                    connection.Error += e => Error?.Invoke(e);

                    lock (_connections) _connections.Add(connection);
                    connection.Open();
                    ClientConnected?.Invoke(connection);
                }
                catch (Exception exc)
                {
                    if (_shouldKeepRunning) Error?.Invoke(exc);
                    break;
                }
            }
        }

        private void onDisconnected(NamedPipeConnection<TReadWrite, TReadWrite> connection)
        {
            bool removed;
            lock (_connections) removed = _connections.Remove(connection);
            if (removed) ClientDisconnected?.Invoke(connection);
        }
    }

    /// <summary>
    /// One connected client: reads its messages on a thread of its own and writes messages to it.
    /// </summary>
    public class NamedPipeConnection<TRead, TWrite>
    {
        private readonly PipeStream _stream;
        private readonly StreamWriter _writer;
        private readonly object _writeLock = new object();
        private int _closed;

        public int Id { get; }
        public string Name { get; }

        internal event ConnectionMessageEventHandler<TRead, TWrite> ReceiveMessage;
        internal event ConnectionEventHandler<TRead, TWrite> Disconnected;
        internal event PipeExceptionEventHandler Error;

        internal NamedPipeConnection(int id, string name, PipeStream stream)
        {
            Id = id;
            Name = name;
            _stream = stream;
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
        }

        internal void Open()
        {
            new Thread(read) { IsBackground = true, Name = "NamedPipeConnection " + Id }.Start();
        }

        public void PushMessage(TWrite message)
        {
            try
            {
                lock (_writeLock) _writer.WriteLine(Convert.ToString(message));
            }
            catch (Exception exc)
            {
                Error?.Invoke(exc);
                Close();
            }
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref _closed, 1) == 1) return;

            try { _stream.Dispose(); } catch (Exception) { }
            Disconnected?.Invoke(this);
        }

        private void read()
        {
            try
            {
                using (var reader = new StreamReader(_stream, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        ReceiveMessage?.Invoke(this, (TRead)Convert.ChangeType(line, typeof(TRead)));
                    }
                }
            }
            catch (Exception exc)
            {
                if (_closed == 0) Error?.Invoke(exc);
            }

            Close();
        }
    }
}

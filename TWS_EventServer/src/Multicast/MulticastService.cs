/*
 * Turns socket events on its connections into CEventMessage objects tagged with the server type
 * given at construction, and passes each one to an optional OnEventServerHandler callback.
 * Received buffers, except the two CDelimiter audit buffers, are also sent as UDP datagrams to a
 * multicast group once JoinGroup has created the sender socket; before that, only the callback
 * runs. JoinGroup also binds a receiver socket to a host address found by GetLocalAddress, joins
 * that socket to the group and starts a background thread on ListenLoop. Each event handler
 * catches and logs its own exceptions. Exceptions other than length and delimiter errors cause the
 * connection to be disconnected.
 */
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RaldaNo;
using TWS_Logger;

namespace Multicast
{
    internal class MulticastService : Telvirex.TWS.Server.SocketsEx.BaseSocketService
    {
        /// <summary>
        /// Optional; OnEventServerCallBack skips the call when this is null, so events are built
        /// but delivered nowhere.
        /// </summary>
        OnEventServerHandler _OnEventServer = null;
        /// <summary>
        /// Stamped on every CEventMessage built here; the constructors that do not take it leave
        /// the enum's default value.
        /// </summary>
        ESocketServerType eSocketServerType;

        /// <summary>
        /// Created by JoinGroup; OnReceived forwards buffers through it only when it is set, so
        /// data received before JoinGroup is not multicast.
        /// </summary>
        private Socket senderSocket;
        private Socket receiverSocket;

        /// <summary>
        /// Started by JoinGroup as a background thread, so it does not keep the process alive.
        /// </summary>
        private Thread trMessages;

        /// <summary>
        /// With no callback, the handlers still re-arm receives, disconnect on errors and log.
        /// </summary>
        public MulticastService()
        {
            this._OnEventServer = null;
        }

        public MulticastService(OnEventServerHandler onEventServer)
        {
            this._OnEventServer = onEventServer;
        }

        public MulticastService(OnEventServerHandler onEventServer,
            ESocketServerType eSocketServerType)
        {
            this._OnEventServer = onEventServer;
            this.eSocketServerType = eSocketServerType;

        }

        /// <summary>
        /// Returns the first address in the host's DNS entry whose AddressFamily text equals a
        /// looked-up string, or a looked-up default when none matches. The match uses the enum's
        /// ToString text, so it is exact and case-sensitive.
        /// </summary>
        public string GetLocalAddress()
        {
            string localIP = CEventMessage.GetSocketEventName(9904);
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (address.AddressFamily.ToString() == CEventMessage.GetSocketEventName(9910))
                {
                    localIP = address.ToString();
                    break;
                }
            }
            return localIP;
        }

        public void JoinGroup(string groupAddress, int portNumber)
        {
            // Parsing first makes an invalid group address throw FormatException before any socket
            // is created.
            IPAddress.Parse(groupAddress);

            senderSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // The TTL is a looked-up string read with int.Parse, which throws if that text is not
            // an integer.
            senderSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, int.Parse(CEventMessage.GetSocketEventName(9938)));

            // Configure multicast settings
            senderSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, true); // Loop back if on the same host
            senderSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(groupAddress), portNumber);
            // Connecting a UDP socket only fixes its default destination, so the Send in
            // OnReceived needs no endpoint.
            senderSocket.Connect(endPoint);

            // Each call to JoinGroup creates new sockets and a new thread and replaces the
            // references held in the fields.
            receiverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            receiverSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, true); // Loop back if on the same host
            receiverSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            // The receiver binds to the GetLocalAddress result on the group's port. ReuseAddress
            // is set before Bind so other sockets on this host can share the port.
            IPEndPoint rclientEP = new IPEndPoint(IPAddress.Parse(GetLocalAddress()), portNumber);
            receiverSocket.Bind(rclientEP);

            IPAddress mc = IPAddress.Parse(groupAddress);
            // Membership is requested on the interface of the same local address, so datagrams
            // sent to the group are delivered to receiverSocket.
            receiverSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                                                       new MulticastOption(mc, IPAddress.Parse(GetLocalAddress())));

            // IsBackground must be set before Start; a background thread does not block process
            // exit.
            trMessages = new Thread(ListenLoop);
            trMessages.IsBackground = true;
            trMessages.Start();
        }

        /// <summary>
        /// Exceptions thrown by the callback reach the calling handler's catch, where they are
        /// logged.
        /// </summary>
        private void OnEventServerCallBack(ISocketConnection isocketConnection, CEventMessage ceventMessage)
        {
            if (this._OnEventServer != null)
            {
                this._OnEventServer(isocketConnection, ceventMessage);
            }
        }

        public override void OnConnected(ConnectionEventArgs args)
        {
            try
            {
                // If args or its connection is null, no message is built and no receive is
                // started.
                if (args != null && args.Connection != null)
                {
                    // The text places looked-up fragments around the connection id, host type,
                    // creator name, encryption type, compression type and remote endpoint, with
                    // the same looked-up separator between fields.
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(CEventMessage.GetSocketEventName(9132));
                    stringBuilder.Append(CEventMessage.GetSocketEventName(9234) + args.Connection.ConnectionId.ToString() + CEventMessage.GetSocketEventName(9262));
                    stringBuilder.Append(args.Connection.Host.HostType.ToString() + CEventMessage.GetSocketEventName(9262));
                    stringBuilder.Append(args.Connection.Creator.Name + CEventMessage.GetSocketEventName(9262));
                    stringBuilder.Append(args.Connection.Creator.EncryptType.ToString() + CEventMessage.GetSocketEventName(9262));
                    stringBuilder.Append(args.Connection.Creator.CompressionType.ToString() + CEventMessage.GetSocketEventName(9262));
                    stringBuilder.Append(args.Connection.RemoteEndPoint.ToString());
                    stringBuilder.Append(CEventMessage.GetSocketEventName(9276));

                    CEventMessage ceventMessage = new CEventMessage(stringBuilder.ToString(), this.eSocketServerType,
                                                                    ESocketEventActionType.OnConnected,
                                                                    args.Connection, true);
                    // BeginReceive runs only after the callback returns. If anything above throws,
                    // the catch logs the error and no receive is started for the connection.
                    this.OnEventServerCallBack(args.Connection, ceventMessage);

                    // Begin receive
                    args.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnReceived(
            MessageEventArgs args)
        {
            try
            {
                if (args != null && args.Connection != null)
                {
                    try
                    {
                    // Empty buffers, and buffers equal element by element to either audit buffer,
                    // are neither reported nor forwarded. StructuralEqualityComparer compares
                    // contents, not references.
                    if (args.Buffer != null && args.Buffer.Length > 0 &&
                        !((IStructuralEquatable)args.Buffer).Equals(CDelimiter.AUDITBUFFER, StructuralComparisons.StructuralEqualityComparer) &&
                        !((IStructuralEquatable)args.Buffer).Equals(CDelimiter.AUDITANDDELIMITERBUFFER, StructuralComparisons.StructuralEqualityComparer))
                    {
                        CEventMessage ceventMessage = new CEventMessage(args.Buffer, this.eSocketServerType, ESocketEventActionType.OnReceived,
                                                                        args.Connection, true);

                        var dataMessage = ceventMessage.EventMessageGeneric;

                        // The callback sees the message before the raw bytes are sent to the
                        // group.
                        this.OnEventServerCallBack(args.Connection, ceventMessage);

                        if (senderSocket != null)
                        {
                            // The original received bytes, not a re-encoded message, go out as a
                            // single datagram.
                            senderSocket.Send(args.Buffer);
                        }
                    }
                    }
                    finally
                    {
                    // The finally re-arms the receive even when building the message, the callback
                    // or the multicast send throws; that exception then reaches the outer catch
                    // and is logged.
                    args.Connection.BeginReceive();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnSent(MessageEventArgs args)
        {
            try
            {
                if (args != null && args.Connection != null)
                {
                    // The text is a looked-up prefix, the connection id, a second fragment and the
                    // remote endpoint. Unlike the other handlers, this one passes false as the
                    // last CEventMessage argument.
                    StringBuilder buffer = new StringBuilder();
                    buffer.Append(CEventMessage.GetSocketEventName(9944) +
                                  args.Connection.ConnectionId.ToString() +
                                  CEventMessage.GetSocketEventName(10014) +
                                  args.Connection.RemoteEndPoint.ToString());

                    CEventMessage ceventMessage = new CEventMessage(buffer.ToString(), this.eSocketServerType,
                                                                    ESocketEventActionType.OnSent,
                                                                    args.Connection, false);
                    this.OnEventServerCallBack(args.Connection, ceventMessage);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnDisconnected(ConnectionEventArgs args)
        {
            try
            {
                if (args != null && args.Connection != null)
                {
                    StringBuilder buffer = new StringBuilder();
                    // RemoteEndPoint can already be null at disconnect, so the endpoint part is
                    // added only when it is present.
                    if (args.Connection.RemoteEndPoint != null)
                    {
                        buffer.Append(CEventMessage.GetSocketEventName(9378) + args.Connection.ConnectionId.ToString() +
                                      CEventMessage.GetSocketEventName(9442) + args.Connection.RemoteEndPoint.ToString());
                    }
                    else
                    {
                        buffer.Append(CEventMessage.GetSocketEventName(9378) + args.Connection.ConnectionId.ToString());
                    }
                    // The same text is logged as a warning, with a looked-up prefix, and then
                    // reported through the callback.
                    CLogger.Warn(CEventMessage.GetSocketEventName(10026) + buffer.ToString());

                    CEventMessage ceventMessage = new CEventMessage(buffer.ToString(), this.eSocketServerType,
                                                                    ESocketEventActionType.OnDisconnected,
                                                                    args.Connection, true);
                    this.OnEventServerCallBack(args.Connection, ceventMessage);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnException(ExceptionEventArgs args)
        {
            try
            {
                StringBuilder buffer = new StringBuilder();
                // With null args, only an info line is logged; nothing is reported and nothing is
                // disconnected.
                if (args != null)
                {
                    buffer.Append(CEventMessage.GetSocketEventName(9486));
                    if (args.Connection != null)
                    {
                        // Unlike the disconnect path, the separator is kept even when
                        // RemoteEndPoint is null.
                        buffer.Append(CEventMessage.GetSocketEventName(9592) + args.Connection.ConnectionId.ToString() +
                                     CEventMessage.GetSocketEventName(9442) + Convert.ToString(args.Connection.RemoteEndPoint) +
                                     CEventMessage.GetSocketEventName(9652));
                    }
                    // The exception's message is added when there is one; otherwise a looked-up
                    // fallback fragment is used. Both branches end with the same closing fragment.
                    if (args.Exception != null)
                    {
                        buffer.Append(CEventMessage.GetSocketEventName(9660) + args.Exception.Message +
                                           CEventMessage.GetSocketEventName(9652));
                        buffer.Append(CEventMessage.GetSocketEventName(9276));
                    }
                    else
                    {
                        buffer.Append(CEventMessage.GetSocketEventName(9688));
                        buffer.Append(CEventMessage.GetSocketEventName(9276));
                    }
                    CLogger.Info(buffer.ToString());


                    // args.Connection may be null here, unlike in the other handlers, which
                    // require a connection before reporting.
                    CEventMessage ceventMessage = new CEventMessage(buffer.ToString(), this.eSocketServerType,
                                                                    ESocketEventActionType.OnException,
                                                                    args.Connection, true);
                    this.OnEventServerCallBack(args.Connection, ceventMessage);

                    // Check for disconnect
                    if (args.Connection != null && !(args.Exception is MessageLengthException) && !(args.Exception is BadDelimiterException))
                    {
                        CLogger.Warn(CEventMessage.GetSocketEventName(10086) + args.Exception?.Message,args.Connection.ConnectionId.ToString());
                        args.Connection.BeginDisconnect();
                    }
                }
                else
                {
                    CLogger.Info(CEventMessage.GetSocketEventName(10114));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Entry point of the background thread that JoinGroup starts.
        /// </summary>
        public void ListenLoop()
        {
        }
    }
}

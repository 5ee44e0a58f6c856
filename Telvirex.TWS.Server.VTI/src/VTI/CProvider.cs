/*
 * Runs one PBX link over a socket. Outgoing ROS PDUs get a running invoke id, are encoded by a
 * shared encoder and are framed with a 5-byte header. ReceivePdu loops reading framed messages and
 * raises each body through OnEvent. The two locked send methods share m_InvokeID and encoderVTI,
 * and both end in the byte-array SendPDU, which writes the frame into the shared output buffer. A
 * list of wrapped site names decides in IsMyProvider which keys this provider answers for; the
 * constructor builds it from the link's SiteGrappe and updateProperties extends it. If the read
 * loop ends while the thread is not aborting or stopping, a CRestartProvider is started once.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using Daltatia.Asn1RT;
using Daltatia.Asn1RT.IO;
using Daltatia.Asn1RT.Type;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using PopcV3;
using Remote_Operations_Generic_ROS_PDUs = PopcV3.Remote_Operations_Generic_ROS_PDUs;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Description résumée de CProvider.
    /// </summary>
    public class CProvider : CGenericProvider, IGenericProvider, IProvider
    {
        /// <summary>
        /// Backed by siteGrappe, which starts null; C# concatenation treats null as empty, so the
        /// first appended site needs no special case.
        /// </summary>
        public string m_szSiteGrappe
        {
            get
            {
                return this.siteGrappe;
            }
            set
            {
                this.siteGrappe = value;
            }
        }

        /// <summary>
        /// Every step runs inside one try. If any step throws, the error is traced and written to
        /// the event log and the object is still created, with the later steps, such as creating
        /// encoderVTI, left undone.
        /// </summary>
        public CProvider(string id, CPbxLink pbxLink, CDomain domain) : base(id, pbxLink, domain)
        {
            try
            {
                if (pbxLink.SiteGrappe == null)
                {
                    // A link with no site list gets a default built from a configured string, and
                    // that default is also stored back on pbxLink.
                    pbxLink.SiteGrappe = global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21556);
                }
                // The split uses a char array, so every character of the configured string acts as
                // a separator. Adjacent separators give empty pieces, which are still wrapped and
                // appended.
                string[] sites = pbxLink.SiteGrappe.Split(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21566).ToCharArray());
                for (int j = 0; j < sites.Length; j++)
                {
                    // Each site is wrapped between the same two configured strings that
                    // IsMyProvider puts around a key, so the key can be found by plain substring
                    // search.
                    this.m_szSiteGrappe = this.m_szSiteGrappe + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21572) + sites[j] + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21578);
                }
                ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21584), new object[]
				{
					this.m_szId,
					this.m_szDomain,
					this.m_szId,
					this.m_maxDevices
				});
				this.m_InvokeID = 0;
				this.m_pbxType = EPbxType.eVTI;
				this.m_PbxVersion = CContext.Controllers.Parameters.GetValue<int>(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21718), 4096, null, null);
				this.m_ProtocolType = EProtocol.eVTI_POPC;
				this.m_ProtocolSubType = EProcoleSubType.eModeNormalPopc;
				// The encoder is created once and reused for every send; its Data is read right
				// after Encode, so both steps stay inside the send methods' lock.
				this.encoderVTI = PopcFactory.CreateEncoder();
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21764), new object[]
				{
					this.m_szId,
					ex.Message
				});
                ClTraceEvt.WriteEvt(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21828), EventLogEntryType.Error, new object[]
				{
					this.m_szId,
					ex.Message,
					ex.Source,
					ex.StackTrace
				});
            }
        }

        /// <summary>
        /// Appends the wrapped sites of pbxLink to the current list; earlier entries are kept, not
        /// replaced. As in the constructor, a null SiteGrappe is replaced by the default.
        /// </summary>
        public override bool updateProperties(CPbxLink pbxLink)
        {
            bool result = false;
            // The base update runs first, and its result is what this method returns; the site
            // handling below does not change it.
            result = base.updateProperties(pbxLink);
            if (pbxLink.SiteGrappe == null)
            {
                pbxLink.SiteGrappe = global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21556);
            }
            string[] sites = pbxLink.SiteGrappe.Split(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21566).ToCharArray());
            for (int i = 0; i < sites.Length; i++)
            {
                this.m_szSiteGrappe = this.m_szSiteGrappe + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21572) + sites[i] + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21578);
            }
            ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21912), new object[]
			{
				this.m_szId,
				this.m_szDomain,
				this.m_szId,
				this.m_maxDevices
			});
            return result;
        }

        private void handleSocketException(Exception e, string dir)
        {
            // dir names the direction of the failing transfer and is placed between two configured
            // texts in the logged message.
            CLogger.ErrorLog("", e, global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22066) + dir + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(3150), new string[]
			{
				this.m_szId,
				e.Message
			});
        }

        /// <summary>
        /// Checks the wrapped key against the site list first, and tries a prefix match only when
        /// the list contains the marker searched for below. A providerKey that is not a string
        /// becomes null, and the wrapped key is then just the two wrapping strings.
        /// </summary>
        public override bool IsMyProvider(object providerKey)
        {
            string key = providerKey as string;
			string wrappedKey = global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21572) + key + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(21578);
            if (this.m_szSiteGrappe.IndexOf(wrappedKey) >= 0)
            {
                return true;
            }
            if (this.m_szSiteGrappe.IndexOf(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22116)) >= 0)
            {
                // If the separator is absent separatorIndex is -1 and keyPrefix becomes the empty
                // string, which IndexOf always finds at 0, so that case is not treated as a match.
                int separatorIndex = wrappedKey.IndexOf(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6406));
                // Keeps wrappedKey up to and including the separator character. For example, with
                // the separator at index 4, the prefix is the first five characters, opening
                // wrapper included.
                string keyPrefix = wrappedKey.Substring(0, separatorIndex + 1);
                if (separatorIndex >= 0 && this.m_szSiteGrappe.IndexOf(keyPrefix) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a readable text dump of the PDU to a file under the application base directory,
        /// named from the direction and the invoke id; a failure while writing is only logged.
        /// </summary>
        private void DumpOut(ref Remote_Operations_Generic_ROS_PDUs.ROS rosPdu, int invokId, string dir)
        {
            string path = global::System.AppDomain.CurrentDomain.BaseDirectory + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22124) + dir + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22154);
            try
            {
                StreamWriter streamWriter = new StreamWriter(path + invokId.ToString() + global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(16172));
                new DefaultAsn1PrintWriter(streamWriter).WriteLine(rosPdu);
                streamWriter.Close();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Numbers, encodes and frames a ROS PDU. Returns 0 when the provider is not started or
        /// stopping, -1 when the PDU could not be sent, otherwise the invoke id just used.
        /// </summary>
        public override long SendPDU(object objPdu)
        {
            Remote_Operations_Generic_ROS_PDUs.ROS rosPdu = null;
            lock (this)
            {
                try
                {
                    // as gives null for an object that is not a ROS, and the access to
                    // rosPdu.Invoke below then throws into the catch.
                    rosPdu = (objPdu as Remote_Operations_Generic_ROS_PDUs.ROS);
                    // The generic provider marks a connected link ASSOCIATED (its started state).
                    if (this.m_Status != EProviderStatus.ASSOCIATED && this.m_Status != EProviderStatus.eStartToStop)
                    {
                        // Returning 0 instead of -1 lets callers tell a provider that is not
                        // started apart from a failed send.
                        return 0L;
                    }
                    // The counter wraps back to 0 a few values short of int.MaxValue, so the
                    // increment below never overflows.
                    if (this.m_InvokeID > 2147483640)
                    {
                        this.m_InvokeID = 0;
                    }
                    // Post-increment: with m_InvokeID at 5, the PDU carries id 5, the field
                    // becomes 6, and the method returns 6 - 1 = 5.
                    rosPdu.Invoke.invokeId().present().SetValue((long)(this.m_InvokeID++));
                    this.encoderVTI.Encode(rosPdu);
					byte[] data = this.encoderVTI.Data;
                    // The byte-array overload returns 0 when the socket is absent or disconnected
                    // and -1 on a send error; this check treats both as failure.
                    if (this.SendPDU(data) <= 0L)
                    {
                        return -1L;
                    }
                }
                catch (Exception exception)
                {
                    // If the failure came after numbering, m_InvokeID - 1 is the id written into
                    // the PDU, and it becomes part of the dump file name.
                    this.DumpOut(ref rosPdu, this.m_InvokeID - 1, global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22160));
                    CLogger.Error(exception, true);
                    // Resetting to 0 makes the return below give -1 and restarts numbering from 0
                    // on the next send.
                    this.m_InvokeID = 0;
                }
                return this.m_InvokeID - 1;
            }
        }

        /// <summary>
        /// Numbers, encodes and frames like SendPDU(object) but skips the status check, so it also
        /// sends while the provider is not associated, as long as the socket is connected.
        /// </summary>
        public override long SendAdminPDU(object objPdu)
        {
            Remote_Operations_Generic_ROS_PDUs.ROS rosPdu = null;
            lock (this)
            {
                try
                {
                    rosPdu = (objPdu as Remote_Operations_Generic_ROS_PDUs.ROS);
                    ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22170));
                    if (this.m_InvokeID > 2147483640)
                    {
                        this.m_InvokeID = 0;
                    }
                    rosPdu.Invoke.invokeId().present().SetValue((long)(this.m_InvokeID++));
                    this.encoderVTI.Encode(rosPdu);
                    byte[] data = this.encoderVTI.Data;
                    if (this.SendPDU(data) <= 0L)
                    {
                        return -1L;
                    }
                }
                catch (Exception exception)
                {
                    this.DumpOut(ref rosPdu, this.m_InvokeID - 1, global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22160));
                    CLogger.Error(exception, true);
                    this.m_InvokeID = 0;
                }
                return this.m_InvokeID - 1;
            }
        }

        /// <summary>
        /// Loops until the status becomes eStop, the socket disconnects, or a socket error or
        /// thread abort occurs. Each pass reads exactly one frame: the 5-byte header, then the body
        /// whose length the header gives, which is passed to OnEvent before the next frame is read.
        /// </summary>
        public override void ReceivePdu()
        {
            int bytesRead = -1;
            byte[] header = new byte[5];
            this.m_ResynchronizeNeeded = false;
            while (this.m_Status != EProviderStatus.eStop)
            {
                if (this.s == null)
                {
                    // Returning here skips the restart logic and the closing trace after the loop.
                    return;
                }
                if (!this.s.Connected)
                {
                    ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22214));
                    break;
                }
                try
                {
                    int bytesLeft = 5;
                    int offset = 0;
                    // Receive may return fewer bytes than requested, so the loop keeps reading
                    // into the rest of header until all 5 bytes have arrived.
                    while (bytesLeft > 0)
                    {
                        bytesRead = this.s.Receive(header, offset, bytesLeft, global::System.Net.Sockets.SocketFlags.None);
                        if (bytesRead == 0)
                        {
                            // A zero-byte read means the peer closed the connection; throwing a
                            // SocketException routes it to the catch that ends the loop.
                            throw new global::System.Net.Sockets.SocketException(10058);
                        }
                        bytesLeft -= bytesRead;
                        offset += bytesRead;
                        this.m_ResynchronizeNeeded = false;
                    }
                    // Bytes 2 and 3 hold the frame length, high byte first, header included. For
                    // example, header[2] = 0x00 and header[3] = 0x2A give 42 - 5 = 37 body bytes,
                    // matching what SendPDU(byte[]) writes.
                    int bodyLength = header[3] + 256 * header[2] - 5;
                    // A declared length under 5 cannot hold the header and is handled like a
                    // closed connection. A length of exactly 5 gives an empty body, which is still
                    // passed to OnEvent.
                    if (bodyLength < 0)
                    {
                        throw new global::System.Net.Sockets.SocketException(10058);
                    }
                    byte[] body = new byte[bodyLength];
                    bytesLeft = bodyLength;
                    offset = 0;
                    // This loop also stops if m_ResynchronizeNeeded becomes true, and this method
                    // itself only ever clears that flag. In that case the event is raised with the
                    // bytes read so far, and the rest of body stays zero.
                    while (bytesLeft > 0 && !this.m_ResynchronizeNeeded)
                    {
                        bytesRead = this.s.Receive(body, offset, bytesLeft, global::System.Net.Sockets.SocketFlags.None);
                        if (bytesRead == 0)
                        {
                            throw new global::System.Net.Sockets.SocketException(10058);
                        }
                        bytesLeft -= bytesRead;
                        offset += bytesRead;
                        if (bytesLeft > 0)
                        {
                            // Traces each partial body read with the expected length, the bytes
                            // just read, the offset reached and the bytes still missing.
                            ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22320), new object[]
							{
								bodyLength,
								bytesRead,
								offset,
								bytesLeft
							});
                        }
                    }
                    ProviderEventArgs e = new ProviderEventArgs(this.m_Id, this.m_pbxType, this.m_pbxLink.Ip, body, bodyLength);
                    this.OnEvent(e);
                }
                catch (ThreadAbortException ex)
                {
                    ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22534), new object[]
					{
						this.m_szId,
						ex.Message
					});
                    break;
                }
                catch (global::System.Net.Sockets.SocketException e2)
                {
                    try
                    {
                        this.handleSocketException(e2, global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22650));
						CLogger.Warn(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22682), new object[]
						{
							this.m_Id,
							this.s.Connected
						});
					}
                    catch (Exception exception)
                    {
                        CLogger.Error(exception, global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22794), new string[]
						{
							this.m_Id
						});
                    }
                    // Any socket error ends the loop, and reconnecting is left to the restart
                    // logic after it.
                    break;
                }
            }
            // A loop exit counts as a disconnection and leads to a restart only when the reading
            // thread is not aborted, aborting or asked to stop.
            if (this.oThRead.ThreadState != global::System.Threading.ThreadState.Aborted && this.oThRead.ThreadState != global::System.Threading.ThreadState.AbortRequested && this.oThRead.ThreadState != global::System.Threading.ThreadState.StopRequested)
            {
                this.m_DeconnexionNumber++;
                // A restarter is created only when none exists, so further disconnections while
                // m_restarter is set raise the counter without starting another one.
                if (this.m_restarter == null)
                {
                    this.m_restarter = new global::Telvirex.TWS.GenericClass.CRestartProvider(this);
                    this.m_restarter.Restart();
                }
            }
            ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22886), new object[]
			{
				this.m_szId
			});
        }

        /// <summary>
        /// Returns 0 without sending if the socket is absent or not connected, and -1 after logging
        /// any exception. Otherwise it returns pduEnc.Length, which leaves out the 5 header bytes,
        /// so an empty pduEnc also returns 0.
        /// </summary>
        public override long SendPDU(byte[] pduEnc)
        {
            try
            {
                if (this.s == null)
                {
                    return 0L;
                }
                if (!this.s.Connected)
                {
                    return 0L;
                }
                // Rewinds the stream so each frame is written from the start again; the Send below
                // reads from m_PduOut, so it relies on m_bwOut writing into that buffer.
                this.m_msOut.Position = 0L;
                // BinaryWriter writes little-endian, so on a little-endian host converting to
                // network order first puts the high byte first on the wire: 768 is sent as 0x03
                // 0x00.
                short value = IPAddress.HostToNetworkOrder((short)768);
                // The length includes the 5 header bytes: a 37-byte PDU is sent with length 42, as
                // bytes 0x00 0x2A, which ReceivePdu reads back as a 37-byte body.
                short frameLength = IPAddress.HostToNetworkOrder((short)(pduEnc.Length + 5));
                byte value3 = 232;
                this.m_bwOut.Write(value);
                this.m_bwOut.Write(frameLength);
                this.m_bwOut.Write(value3);
                this.m_bwOut.Write(pduEnc, 0, pduEnc.Length);
                // Sends header plus body, pduEnc.Length + 5 bytes, from m_PduOut.
                this.s.Send(this.m_PduOut, pduEnc.Length + 5, global::System.Net.Sockets.SocketFlags.None);
                return pduEnc.Length;
            }
            catch (Exception e)
            {
                this.handleSocketException(e, global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(22988));
            }
            return -1L;
        }

        /// <summary>
        /// Used only inside the lock of the two send methods, where each encoding's result is read
        /// from Data right after Encode.
        /// </summary>
        private IEncoder encoderVTI;

        /// <summary>
        /// Next invoke id to assign; the wrap check keeps it between 0 and 2147483641, and a send
        /// exception resets it to 0.
        /// </summary>
        protected int m_InvokeID;

        private string siteGrappe;
    }
}

/*
 * Represents one domain on an Asterisk link as a CGenericProvider, taking its PBX type, SIP domain
 * and audit interval from the link. Login and queue diverts go through the shared CASTProvider in
 * m_astProvider, which this class never assigns, so it has to be set before either is used. Invoke
 * ids start at a random value and grow from there. SendPDU sends nothing and returns -1.
 */
using System;
using System.Linq;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using RaldaNo;
using TWS_Interfaces;
using DorsaLix;
using TWS_Context;

namespace Telvirex.TWS.Server.AST
{
    public class CProvider : CGenericProvider, IProvider
    {
        protected long m_InvokeID;
        private object m_providerKey1;
        public object m_providerKey
        {
            get { return m_providerKey1; }
            set { m_providerKey1 = value; }
        }

        public int auditTimer;
        public int lastTimer;

        public CASTProvider m_astProvider;

        public CProvider(string id, CPbxLink pbxLink, CDomain domain):base(id, pbxLink, domain)
        {
            try
            {
                Random rnd = new Random();
                // Next(1, 10000) gives a starting id between 1 and 9999.
                this.m_InvokeID = rnd.Next(1, 10000);

                m_pbxType = pbxLink.PbxType;
                m_sipDomain = pbxLink.PbxDomain;
                m_ProtocolType = EProtocol.PLAIN;
                auditTimer = pbxLink.Audit;
            }
            catch (Exception e)
            {
                // A failure here is logged and swallowed, so the object is still built with
                // whatever fields were set before the exception.
                CLogger.Error(e);
                CLogger.ErrorLog("",e, "Incompatible Notification Type Device: ", true, new[]{ m_szId, e.Message, e.Source, e.StackTrace });
            }
        }

        private void OnError(Exception mExc, string message)
        {
            CLogger.Error(mExc, "Error: " + message + " - ", new[] { m_szId, mExc.Message });
            CLogger.ErrorLog("",mExc,"Error: " + message + " - m_euiDevice", true, new[] { m_szId, mExc.Message, mExc.Source, mExc.StackTrace });
        }

        public override bool IsMyProvider(object m_providerKey)
        {
            // Claims every key, whatever is passed.
            return true;
        }

        /// <summary>
        /// Advances the counter and returns the new value.
        /// </summary>
        public override long getNextInvId()
        {
            // Interlocked keeps concurrent callers from receiving the same id.
            return System.Threading.Interlocked.Increment(ref this.m_InvokeID);
        }

      

        /// <summary>
        /// Parses the digits of an id string, and with an underscore only the segment after the
        /// first one counts, so "ab_x12y3" gives 123. Null or empty input, or an empty segment as
        /// in "12_", gives -1. A segment with no digits makes Convert.ToInt64 throw
        /// FormatException.
        /// </summary>
        private long getInvokeIdfromString(string szValueInvokeId, bool incrementId = false)
        {
            long my_invokeId = -1;

            if (string.IsNullOrEmpty(szValueInvokeId) == false)
            {
                string szID = szValueInvokeId;

                if (szValueInvokeId.IndexOf('_') >= 0)
                {
                    szID = szValueInvokeId.Split('_')[1];
                }
                  

                if (string.IsNullOrEmpty(szID) == false)
                {
                    my_invokeId = Convert.ToInt64(new string(szID.Where(char.IsDigit).ToArray()));
                }
            }

            if (incrementId)
            {
                // Advances the shared counter without returning it, whatever the parse result.
                this.m_InvokeID++;
            }

            return my_invokeId;
        }


        public override long SendPDU(object objPdu)
        {
            return -1;
        }

        public override void Login()
        {
            try
            {
                // The Asterisk connection is brought up before the base login, and any exception
                // is logged, not rethrown.
                m_astProvider.Login();
                base.Login();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public override void DelayedLogin()
        {
        }

        public override void Stop()
        {
            try
            {
                base.Stop();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public override void Start()
        {
            base.Start();
        }

        public EError ASTARIQueueDivertCall(string connectionId, string device, string szTo)
        {
            EError result = EError.Ok;

            try
            {

                ClTrace.WriteLine("ASTARIQueueDivertCall - Establecida conferencia a {0} - {1}", connectionId, szTo);

                // Waits for the divert, so its result (an error when the channel could not be sent
                // back to the dialplan) is the one returned.
                result = m_astProvider.ASTARIQueueDivertCall(connectionId, device, szTo).Result;

            }
            catch (Exception mExc)
            {
                // Blocking on .Result wraps a failure from the divert in an AggregateException,
                // which lands here and becomes CustomError.
                CLogger.Error(mExc, true);
                result = EError.CustomError;
            }
            return result;
        }
        
    }
}

/*
 * Event payload for a provider message: the source id, PBX type and IP, plus either a raw byte PDU
 * with its length or, in the last constructor, an arbitrary object. The constructors differ only
 * in which optional fields they fill, and fields they skip stay null or zero.
 */
using System;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
    public class ProviderEventArgs : EventArgs
    {
        public string Id;
        public byte[] Pdu;
        /// <summary>
        /// Holds the length passed alongside the buffer as Lg, stored as given and not checked
        /// against Pdu.Length.
        /// </summary>
        public int lgPdu;
        public EPbxType m_pbxType;
        public string Ip;
        public string LongId;
        public string Device;
        public long SipInvokeId;
        public Object objPDU;

        public ProviderEventArgs(string id, EPbxType pbxType, string ip, byte[] Buff, int Lg)
        {
            Id = id;
            m_pbxType = pbxType;
            Pdu = Buff;
            lgPdu = Lg;
            Ip = ip;
        }

        public ProviderEventArgs(string id, string longId, EPbxType pbxType, string ip, byte[] Buff, int Lg)
        {
            Id = id;
            m_pbxType = pbxType;
            Pdu = Buff;
            lgPdu = Lg;
            Ip = ip;
            LongId = longId;
        }

        public ProviderEventArgs(string id, EPbxType pbxType, string ip, string device, long sipInvokeId, byte[] Buff, int Lg)
        {
            Id = id;
            m_pbxType = pbxType;
            Pdu = Buff;
            lgPdu = Lg;
            Ip = ip;
            Device = device;
            SipInvokeId = sipInvokeId;
        }

        public ProviderEventArgs(string id, EPbxType pbxType, string ip, string device, long httpId, Object obj)
        {
            Id = id;
            m_pbxType = pbxType;            
            Ip = ip;
            Device = device;
            // The HTTP id reuses the SipInvokeId field, so readers must know from context which
            // meaning applies.
            SipInvokeId = httpId;
            objPDU = obj;
        }

    }
}

/*
 * Contact reader whose Connect, OpenDatabase, GetContacts and Disconnect throw
 * NotImplementedException. OpenDatabaseForUser does nothing.
 */
using System;
using System.Collections.Generic;
using DorsaLix;
using RaldaNo;
using TWS_Context;

namespace EvlaNex
{
    public class CContactsReaderGoogleTalk : CContactsReaderBase, IContactsReader
    {
        public void Connect()
        {
            throw new NotImplementedException();
        }

        public void OpenDatabase()
        {
            throw new NotImplementedException();
        }

        public void OpenDatabaseForUser(CContact user)
        {
        }

        public IEnumerable<CContact> GetContacts()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<CContact> GetContactsForUser(CContact user)
        {
            // Returns null, not an empty sequence, so a caller enumerating it directly gets a
            // NullReferenceException.
            return null;
        }

        public void Disconnect()
        {
            throw new NotImplementedException();
        }

    }
}

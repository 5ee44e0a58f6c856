/*
 * A sorted collection of web clients keyed by their IP key. Add keeps the first client stored
 * under a key and marks later arrivals as not new. Delete removes an entry by IP and port.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    public class CWebSupervisorClientList : SortedList
    {
        public CWebSupervisorClientList()
        {
        }

        /// <summary>
        /// Builds an empty list without reading info or context.
        /// </summary>
        public CWebSupervisorClientList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        } /* ctor */

        public void Add(CGenericWebClient wc)
        {
            if (this[wc.m_IPKey] == null)
            {
                Add(wc.m_IPKey, wc);
            }
            else
            {
                // The duplicate is not stored, and the existing entry stays.
                wc.m_New = false;
            }
        }

        public void Delete(string szIP, int iPort)
        {
            // Matches an entry only if its m_IPKey has this "ip:port" form.
            string key = szIP + ":" + iPort.ToString();
            this.Remove(key);
        } /* Delete */


    } /* class */

}

/*
 * Returns the current conversation id for the given person GUIDs by passing the query to the
 * shared context database.
 */
using DorsaLix;
using TWS_Context;

namespace Telvirex.TWS.GenericServices
{
    internal class CConversationLookup
    {
        public static string GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            return CContext.Database.GetCurrentConversationIdByPersonGuids(personGuids);
        }
    }
}

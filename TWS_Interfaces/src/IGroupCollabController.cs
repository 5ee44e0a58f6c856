/*
 * Declares management of collaboration groups, returned as CContact results: creation, including
 * two-user duo groups, lookup, renaming, participant changes and deletion, plus bulk removal of
 * users from regular, duo or all groups.
 */
using System.Collections.Concurrent;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IGroupCollabController
    {
        /// <summary>
        /// Create can also mark a group as duo through isDuo, while CreateDuo and GetDuo identify a
        /// duo by its two user guids.
        /// </summary>
        CResult<CContact> Create(string domainGuid, string name, string[] ownerguids, string[] userguids, bool isDuo = false, string guidContactsList = "");
        CResult<CContact> CreateDuo(string domainGuid, string user1guid, string user2guid);
        CResult<CContact> GetDuo(string domainGuid, string user1guid, string user2guid);
        CResult<CContactsList> SetCollaborative(string guidContactsList);
        CResult<CContact> Update(string guid, string name, string[] ownerguids, string[] userguids);
        CResult<CContact> UpdateName(string guid, string name);
        CResult<CContact> AddParticipants(string guid, string[] contactguids);
        CResult<CContact> RemoveParticipants(string guid, string[] contactguids);
        CResult Delete(string guid);
        CResult<CContact> GetGroupCollab(string groupCollabGuid);
        CResult<CContact[]> GetAllGroupCollab(string userguid);
        CResult DeleteUsersFromGroups(string[] userguids);
        CResult DeleteUsersFromDuoGroups(string[] userguids);
        CResult DeleteUsersFromAllGroups(string[] userguids);
    }
}

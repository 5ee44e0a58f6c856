/*
 * Declares call-relation access: a lookup by caller number and person guid, a full listing, and a
 * save returning a string result.
 */
using System.Collections.Concurrent;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface ICollaborationController
    {
        CResult<CRelationCall[]> GetRelationsCalls(string fromNumber, string fromPersonGuid);
        CResult<CRelationCall[]> GetAllRelationsCalls();
        CResult<string> SaveRelationCall(CRelationCall relationCall);
    }
}

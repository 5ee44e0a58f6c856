/*
 * Keeps a local database copy of call relations (a caller number or person to a destination
 * number) in step with the TWS web service. InitAsync must run first: it replaces every local
 * record with the server's full list, and the lookups then read only the local copy. Save sends
 * one relation to the server first and writes the local record only after that call returns, so
 * both sides end up holding the relation under the returned Guid.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.LocalDatabase;
using BrideNor;

namespace TWS_Manager.Manager.libs
{
    public class CRelationCallManager
    {

        

        public async Task InitAsync()
        {
            // Local records are deleted before the download, so if the server call fails, the
            // local store stays empty rather than keeping stale data.
            CTwsManager.DbLiteManager.DeleteAll<CRelationCallDb>();
            CResult<CRelationCall[]> rs = await CWebServicesManager.Instance.SocialCollaboration.TWS_GetAllRelationsCallsAsync();
            if (rs.Ok)
            {
                // Each server relation is wrapped in its own CRelationCallDb record. No merging by
                // number pair happens here, unlike saveInDbLocal.
                await CTwsManager.DbLiteManager.SaveAsync<CRelationCallDb>(rs.Result.ToList().Select(rc => new CRelationCallDb { RelationCall = rc }));

            }
            else
            {
                CLogger.Info("Pas de relation d'appels");
            }
        }

        public CRelationCall[] GetRelationsCallsByPersonGuid(string personGuid)
        {
            return CTwsManager.DbLiteManager.Get<CRelationCallDb>(u => u.RelationCall.FromGuid == personGuid).Select(u => u.RelationCall).ToArray();
        }

        public CRelationCall[] GetRelationsCallsByNumber(string number)
        {
            return CTwsManager.DbLiteManager.Get<CRelationCallDb>(u => u.RelationCall.FromNumber == number).Select(u => u.RelationCall).ToArray();
        }

        /// <summary>
        /// If the server call throws, the exception is logged and the local save is skipped.
        /// Nothing is rethrown to the caller.
        /// </summary>
        public async Task Save(CRelationCall relationCall)
        {
            try
            {
                relationCall.Guid = await saveOnTwsServer(relationCall);
                saveInDbLocal(relationCall);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }
        /// <summary>
        /// A relation with an empty FromNumber is dropped without any log entry. Only a null
        /// relation is logged.
        /// </summary>
        void saveInDbLocal(CRelationCall relationCall)
        {
            if(relationCall != null)
            {
                if (!string.IsNullOrEmpty(relationCall.FromNumber))
                {
                    // Records are matched on the FromNumber and ToNumber pair. For example, saving
                    // 100 -> 200 creates a record with TransferCount 1, and saving 100 -> 200
                    // again raises it to 2 in that same record.
                    var relationCallDb = CTwsManager.DbLiteManager.GetOne<CRelationCallDb>(u => u.RelationCall.FromNumber == relationCall.FromNumber && u.RelationCall.ToNumber == relationCall.ToNumber);
                    if (relationCallDb == null)
                    {
                        relationCall.TransferCount = 1;
                        CTwsManager.DbLiteManager.Save<CRelationCallDb>(new CRelationCallDb { RelationCall = relationCall });
                    }
                    else
                    {
                        // An existing FromGuid is never overwritten; it is only filled in when the
                        // stored one is empty. The incoming Guid is not copied onto an existing
                        // record.
                        if (!string.IsNullOrEmpty(relationCall.FromGuid) && string.IsNullOrEmpty(relationCallDb.RelationCall.FromGuid))
                        {
                            relationCallDb.RelationCall.FromGuid = relationCall.FromGuid;

                        }

                        relationCallDb.RelationCall.TransferCount += 1;
                        CTwsManager.DbLiteManager.Save<CRelationCallDb>(relationCallDb);
                    }
                }
            }
            else
            {
                CLogger.Info(Language.ExceptionValueEmpty);
            }
        }

        async Task<string> saveOnTwsServer(CRelationCall relationCall)
        {

            CResult<string> result = await CWebServicesManager.Instance.SocialCollaboration.TWS_SaveRelationCallAsync(relationCall);

            if (result.Ok)
                CLogger.Info("La relation d'appel - " + relationCall.FromNumber + " -> " + relationCall.ToNumber + " a bien été enregistré sur le serveur TWS");
            else
                CLogger.Error("La relation d'appel - " + relationCall.FromNumber + " -> " + relationCall.ToNumber + " n'a pas été enregistré sur le serveur TWS");
            return result.Result;
        }
    }
}

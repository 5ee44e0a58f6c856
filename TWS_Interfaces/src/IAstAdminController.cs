/*
 * Declares the administration contract for entities, contexts and extensions: each is read by guid
 * or by a lookup key, saved with a wrapped CResult carrying the saved object, and deleted in
 * batches from an array of guids.
 */
using DorsaLix;
using RaldaNo;

namespace TWS_Interfaces
{
    public interface IAstAdminController
    {
        CAstEntity GetEntity(string guid);
        CAstEntity GetEntityByName(string name);
        CResult<CAstEntity> SaveEntity(CAstEntity entity);
        CResult DeleteEntity(string[] guids);

        CAstContext GetContext(string guid);
        CAstContext GetContextByName(string name);
        CAstContext GetContextByEntityGuid(string guid);
        CResult<CAstContext> SaveContext(CAstContext entity);
        CResult DeleteContext(string[] guids);

        CAstExtension GetExtension(string guid);
        /// <summary>
        /// Extension lookups by name or by number are scoped by a context guid passed first.
        /// </summary>
        CAstExtension GetExtensionByName(string contextGuid, string name);
        CAstExtension GetExtensionByNumber(string contextGuid, string number);
        CAstExtension GetExtensionByUserGuid(string userGuid);
        CResult<CAstExtension> SaveExtension(CAstExtension entity);
        CResult DeleteExtension(string[] guids);
    }
}

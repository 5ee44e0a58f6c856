/*
 * Wraps the MongoDB queries and updates on the contact collection, which it gets from a shared
 * CDatabaseMongo, and returns CResult or CResult<T> objects so callers read failures from
 * ErrorMessage rather than catching exceptions. Most public methods build a filter and an update
 * with the driver's Builders, run it, and turn any exception into ErrorMessage; most of them also
 * log it. Presence methods address entries of the Presences array by their Type. They use the
 * positional $ operator, so only the first entry of that Type changes. Group methods work on the
 * GroupCollab.Ownerguids and GroupCollab.Userguids arrays, where Type 2 selects temp groups and
 * Type 3 selects duo groups. Every call is synchronous except SetAllContactsOffline, which streams
 * documents through cursors and batches its writes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Driver;
using TWS_Logger;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using System.Collections.Generic;
using System.Collections;
using RaldaNo;

namespace DorsaLix
{
    public class CQueriesContacts
    {
        /// <summary>
        /// Gateway supplied by the caller; every query here goes through its getCollection,
        /// Queryable or Save.
        /// </summary>
        private CDatabaseMongo _databaseMongo;

        /// <summary>
        /// Stores the gateway without checking it; a null gateway fails at the first query, inside
        /// that method's try, so the failure shows up as ErrorMessage.
        /// </summary>
        public CQueriesContacts(CDatabaseMongo databaseMongo)
        {  
           this._databaseMongo = databaseMongo;
        }

        /// <summary>
        /// Sets DirectoryInfos.Priority on all contacts whose DirectoryInfos.DirectoryGuid equals
        /// guidDirectory, in a single UpdateMany. Matching zero contacts is not an error:
        /// ErrorMessage is set only when the write is unacknowledged or an exception is thrown.
        /// </summary>
        public CResult SetContactsPriority(string guidDirectory, int newPriority){

            var result = new CResult();

            try{
              
                var collectionContacts = _databaseMongo.getCollection<CContact>();
            
                var filter = Builders<CContact>.Filter.Eq("DirectoryInfos.DirectoryGuid", guidDirectory);
                var update = Builders<CContact>.Update.Set("DirectoryInfos.Priority", newPriority);

                var updateResult =  collectionContacts.UpdateMany(filter, update);

                if (!updateResult.IsAcknowledged) 
                {
                    result.ErrorMessage = "UpdateFailed";
                }

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Moves contacts from oldGuidDirectory to newGuidDirectory by rewriting the very field the
        /// filter matches on, in a single UpdateMany. Matched and modified counts are not checked,
        /// so a guid that matches nothing still returns a result with no error.
        /// </summary>
        public CResult SetContactsDirectoryGuid(string oldGuidDirectory, string newGuidDirectory){

            var result = new CResult();

            try{
              
                var collectionContacts = _databaseMongo.getCollection<CContact>();
            
                var filter = Builders<CContact>.Filter.Eq("DirectoryInfos.DirectoryGuid", oldGuidDirectory);
                var update = Builders<CContact>.Update.Set("DirectoryInfos.DirectoryGuid", newGuidDirectory);

                var updateResult =  collectionContacts.UpdateMany(filter, update);

                if (!updateResult.IsAcknowledged) 
                {
                    result.ErrorMessage = "UpdateFailed";
                }

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }


       /// <summary>
       /// Resets TWSession and mobile presences in two passes, one per presence type, and streams
       /// each pass through a server cursor so the collection is never loaded whole. Before an
       /// entry is overwritten, its current StatusBusy (and, for sessions, Summary) is copied into
       /// the Last* fields, so the value from before the reset is kept. An exception stops whatever
       /// remains and becomes ErrorMessage.
       /// </summary>
       public async Task<CResult> SetAllContactsOffline(){ 

            var result = new CResult();
            // Collects one timing line per document across both passes. It is written as a single
            // debug entry only after both passes finish, so an exception discards it.
            var log = "";
            int countDoc = 0;

            try{

                // Get the contacts collection
                var collection = _databaseMongo.getCollection<CContact>();

                // Create a filter for users with 'Presences' Type value 2 and StatusBusy values not equal to OFFLINE
                var filter = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("Presences.Type", (int)EPresenceType.TypeTWSession),
                    Builders<CContact>.Filter.Or(
                        Builders<CContact>.Filter.Ne("Presences.StatusBusy", "OFFLINE"),
                        Builders<CContact>.Filter.Ne("Presences.Status", "EVENTSVCUPDATE")
                    )
                );

                // Create a filter for users with 'Presences' Type value 5 and StatusBusy values not equal to DISCONNECTED
                var filterMobile = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("Presences.Type", (int)EPresenceType.TypeMobileApp),
                    Builders<CContact>.Filter.Ne("Presences.StatusBusy", "DISCONNECTED")
                );

                // One list serves both passes. It is flushed and cleared after every non-empty
                // cursor batch, so each BulkWriteAsync carries at most one batch and the second
                // pass starts with an empty list.
                var listWrites = new List<WriteModel<CContact>>();

                // Find all users that match the filter
                var start = DateTime.Now;
                // Conditions on dotted array fields without $elemMatch are matched across the
                // whole Presences array. A contact therefore qualifies when any entry has the
                // session type and any entry meets the status condition, and these need not be the
                // same entry.
                var cursor = await collection.Find(filter).ToCursorAsync();

                try{
                    while (await cursor.MoveNextAsync()) {

                        foreach (var contactDoc in cursor.Current) {

                            string statusBusy = "";
                            string summary = "";
                            countDoc++;
                            var docStart = DateTime.Now;

                            // Takes the first TWSession entry; if the loop finds none, the saved
                            // values stay empty strings.
                            for (int i = 0; i < contactDoc.Presences.Count; i++) {
                                if (contactDoc.Presences[i].Type == EPresenceType.TypeTWSession) {
                                    statusBusy = contactDoc.Presences[i].StatusBusy;
                                    summary = contactDoc.Presences[i].Summary;
                                    break;
                                }
                            }

                            // Update the Status and StatusBusy fields for the user document
                            var update = Builders<CContact>.Update
                                .Set("Presences.$.StatusBusy", "OFFLINE")
                                .Set("Presences.$.Status", "EVENTSVCUPDATE")
                                .Set("Presences.$.LastStatusBusy", statusBusy)  
                                .Set("Presences.$.LastSummary", summary)  
                                .Set("Presences.$.Start", BsonDateTime.Create(DateTime.Now)); 

                              // Matching on Presences.Type binds the positional $ in the update to
                              // this contact's first session entry, so its other presence entries
                              // are left untouched.
                              var filterContact = Builders<CContact>.Filter.And(
                                Builders<CContact>.Filter.Eq("_id", contactDoc.Guid),
                                Builders<CContact>.Filter.Eq("Presences.Type", (int)EPresenceType.TypeTWSession) 
                              ); 

                            // Add the update document to the list of updates
                            listWrites.Add(new UpdateOneModel<CContact>(filterContact, update));

                            var stop = DateTime.Now;
                            log += (string.Format("{0} Save doc Presence SELDAREX {1} takes {2}ms \r\n", countDoc, contactDoc.Guid, (stop - docStart).TotalMilliseconds));
                        }

                        // Writing once per batch keeps memory bounded by the cursor batch size.
                        // The bulk result is not read, so only an exception from BulkWriteAsync
                        // reaches the outer catch.
                        if(listWrites.Count > 0){
                            // Perform the updates in bulk
                            await collection.BulkWriteAsync(listWrites);
                            listWrites.Clear();
                        }
                    }
                }finally{
                    // Disposing in finally releases the server cursor even when a bulk write
                    // throws partway through iteration.
                    if(cursor != null){
                        cursor.Dispose();
                    }
                }


                // Find all users that match the filter
                cursor = await collection.Find(filterMobile).ToCursorAsync();

                try{
                    while (await cursor.MoveNextAsync()) {

                        foreach (var contactDoc in cursor.Current) {

                            string statusBusy = "";
                            countDoc++;
                            var docStart = DateTime.Now;

                            // Only StatusBusy is carried over for mobile entries; unlike the
                            // session pass, Status and Summary are left unchanged.
                            for (int i = 0; i < contactDoc.Presences.Count; i++) {
                                if (contactDoc.Presences[i].Type == EPresenceType.TypeMobileApp) {
                                    statusBusy = contactDoc.Presences[i].StatusBusy;
                                    break;
                                }
                            }

                            // Update the Status and StatusBusy fields for the user document
                            var update = Builders<CContact>.Update
                                .Set("Presences.$.StatusBusy", "DISCONNECTED")
                                .Set("Presences.$.LastStatusBusy", statusBusy)  
                                .Set("Presences.$.Start", BsonDateTime.Create(DateTime.Now)); 

                            // As in the session pass, the Type condition makes $ point at the
                            // first mobile entry of this contact.
                            var filterContact = Builders<CContact>.Filter.And(
                                Builders<CContact>.Filter.Eq("_id", contactDoc.Guid),
                                Builders<CContact>.Filter.Eq("Presences.Type", (int)EPresenceType.TypeMobileApp)
                            ); 

                            // Add the update document to the list of updates
                            listWrites.Add(new UpdateOneModel<CContact>(filterContact, update));

                            var stop = DateTime.Now;
                            log += (string.Format("{0} Save doc Presence Mobile {1} takes {2}ms \r\n", countDoc, contactDoc.Guid, (stop - docStart).TotalMilliseconds));
                        }

                        if(listWrites.Count > 0){
                            // Perform the updates in bulk
                            await collection.BulkWriteAsync(listWrites);
                            listWrites.Clear();
                        }
                    }
                }finally{
                    if(cursor != null){
                        cursor.Dispose();
                    }
                }

                // The total runs from before the first query to after the second pass, so it
                // includes both cursors and all bulk writes.
                var end = DateTime.Now;
                CLogger.Debug(log);

                CLogger.Debug(string.Format("All {0} docs takes {1}ms", countDoc, (end - start).TotalMilliseconds));

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            
            return result;
        }

        /// <summary>
        /// Enables or disables every user contact of a domain. Filtering on UserInfos.Enabled ==
        /// !enable limits the write to documents whose flag differs: with enable=true only users
        /// stored as false are matched. Documents with no Enabled value match neither true nor
        /// false, so they are never changed.
        /// </summary>
        public CResult SetEnableUsersByDomain(string guidDomain, bool enable){

            var result = new CResult();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();
                                
                var filter = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("IsUser", true),
                    Builders<CContact>.Filter.Eq("DomainGuid", guidDomain),
                    Builders<CContact>.Filter.Eq("UserInfos.Enabled", !enable)
                );

                var update = Builders<CContact>.Update.Set("UserInfos.Enabled", enable);
               
                var updateResult =  collectionContacts.UpdateMany(filter, update);

                if (!updateResult.IsAcknowledged) 
                {
                    result.ErrorMessage = "UpdateFailed";
                }

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Serializes each item with ToBson, which returns its raw BSON bytes. BsonArray.Add
        /// accepts these through the implicit conversion to BsonBinaryData, so the array holds
        /// binary elements rather than embedded documents. An empty sequence gives an empty array.
        /// </summary>
        public static BsonArray ToBsonDocumentArray(IEnumerable list)
        {
            BsonArray bsonDocuments = new BsonArray();

            foreach (var item in list)
            {
               bsonDocuments.Add(item.ToBson());
            }

            return bsonDocuments;
        }

        /// <summary>
        /// Returns the first contact in the domain that has any Emails entry whose Value equals
        /// email, compared exactly as stored. No match leaves Result null and ErrorMessage unset,
        /// so callers have to check both.
        /// </summary>
        public CResult<CContact> GetUserByEmail(string domainGuid, string email){

            var result = new CResult<CContact>();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();
                                
                var filter = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("DomainGuid", domainGuid),
                    Builders<CContact>.Filter.Eq("Emails.Value", email)
                );

                result.Result =  collectionContacts.Find(filter).FirstOrDefault(); 

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Same lookup as by email, matching any Devices entry whose Number equals phoneNumber
        /// exactly. No match gives a null Result with no error.
        /// </summary>
        public CResult<CContact> GetUserByPhoneNumber(string domainGuid, string phoneNumber){

            var result = new CResult<CContact>();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();
                                
                var filter = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("DomainGuid", domainGuid),
                    Builders<CContact>.Filter.Eq("Devices.Number", phoneNumber)
                );

                result.Result = collectionContacts.Find(filter).FirstOrDefault();

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Appends custom to the contact's Customs list. Because $push fails on a field that holds
        /// null, the method first checks for a non-null Customs and pushes only then. Otherwise it
        /// loads the contact through Queryable, gives it a new collection holding custom, and saves
        /// the document.
        /// </summary>
        public CResult SetCustom(string guidUser, CContactInfo custom){
            
            var result = new CResult();

            try{
  
                var collectionContacts = _databaseMongo.getCollection<CContact>();
                
                var filterNotNull = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("_id", guidUser),                    
                    Builders<CContact>.Filter.Not(Builders<CContact>.Filter.Eq("Customs", MongoDB.Bson.BsonNull.Value))
                );

                // In MongoDB, Eq(null) matches both null and missing fields, so its negation
                // selects only contacts where Customs already exists. A missing field, a null
                // field and an unknown guidUser all fall through to the else branch.
                if (collectionContacts.Find(filterNotNull).Limit(1).FirstOrDefault() != null){
                    var update = Builders<CContact>.Update.Push("Customs", custom);

                    var filter = Builders<CContact>.Filter.Eq("_id", guidUser);

                    // Update the property with the new value
                    if (!collectionContacts.UpdateOne(filter, update).IsAcknowledged) 
                    {
                        throw new Exception("UpdateFailed");
                    }

                }else{

                    // When guidUser matches no contact this is null, and the next line throws; the
                    // exception message becomes ErrorMessage.
                    var contactCustom = _databaseMongo.Queryable<CContact>().Where(u => u.Customs==null && u.Guid == guidUser).FirstOrDefault();

                    contactCustom.Customs = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                    contactCustom.Customs.Add(custom);
                    _databaseMongo.Save(contactCustom);


                }
  

            }catch(Exception ex){
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            
            return result;
        }

        /// <summary>
        /// Creates, replaces or removes a contact's presence entry, finding it by presenceInfo.Type
        /// rather than by position. With delete=false and no entry of that Type, a new entry is
        /// pushed. With delete=true, entries of that Type are pulled. Otherwise the existing
        /// entry's fields are overwritten. An unacknowledged write throws UpdateFailed, which the
        /// catch turns into ErrorMessage.
        /// </summary>
        public CResult SetPresenceContact(string guidUser, CPresenceInfo presenceInfo, bool delete=false){

            var result = new CResult();

            try{

                UpdateResult updateResult;
                var collectionContacts = _databaseMongo.getCollection<CContact>();
                
                var filter = Builders<CContact>.Filter.Eq("_id", guidUser);
                var filterTypePresence = Builders<CContact>.Filter.Eq("Presences.Type", presenceInfo.Type);

                var filterMerge = Builders<CContact>.Filter.And(filter, filterTypePresence);     
                                    
                // The probe runs in every case, but when delete is true the pull branch is taken
                // whatever it returns, so deleting an absent Type simply matches nothing.
                if (collectionContacts.Find(filterMerge).Limit(1).FirstOrDefault() == null  && !delete){   

                    var contact = collectionContacts.Find(filter).Limit(1).FirstOrDefault();

                    // Set Presences on vcard2
                    if(contact != null && contact.Presences == null){
                        // $push cannot append to a field holding null, so an empty array is saved
                        // first. A contact whose Presences field is missing is left alone, because
                        // $push creates the array itself.
                        contact.Presences = new System.Collections.ObjectModel.ObservableCollection<CPresenceInfo>();

                        CResult<CContact> resultSave = _databaseMongo.Save<CContact>(contact);
                        CLogger.Info("New save done={0} - contact={1}", resultSave.ErrorMessage, (contact.UserInfos!=null && !string.IsNullOrEmpty(contact.UserInfos.Username)) ? contact.UserInfos.Username:"");
                    }

                    var update = Builders<CContact>.Update.Push("Presences", presenceInfo);

                    // If no contact has this id, UpdateOne matches nothing but is still
                    // acknowledged, so the method returns no error.
                    updateResult =  collectionContacts.UpdateOne(filter, update);

                }else if(delete){
                    
                    // PullFilter removes every entry of this Type, not just the first, so
                    // duplicates of one Type all go.
                    var update = Builders<CContact>.Update.PullFilter<CPresenceInfo>(u => u.Presences, t => t.Type == presenceInfo.Type);
                    
                    updateResult =  collectionContacts.UpdateOne(filterMerge, update);  

                }else{

                    // Every listed field is overwritten, even with null or default values from
                    // presenceInfo; the positional $ targets the first entry of that Type matched
                    // by filterMerge. The stored Type and any field not listed here keep their
                    // values.
                    var update = Builders<CContact>.Update
                                    .Set("Presences.$.Status", presenceInfo.Status)
                                    .Set("Presences.$.StatusBusy", presenceInfo.StatusBusy)
                                    .Set("Presences.$.LastStatusBusy", presenceInfo.LastStatusBusy)
                                    .Set("Presences.$.Summary", presenceInfo.Summary)
                                    .Set("Presences.$.LastSummary", presenceInfo.LastSummary)
                                    .Set("Presences.$.Start", BsonDateTime.Create(presenceInfo.Start))
                                    .Set("Presences.$.End", BsonDateTime.Create(presenceInfo.End))
                                    .Set("Presences.$.IsPrivate", presenceInfo.IsPrivate)
                                    .Set("Presences.$.UserPresenceGuid", presenceInfo.UserPresenceGuid)
                                    .Set("Presences.$.LastUserPresenceGuid", presenceInfo.LastUserPresenceGuid);

                    updateResult =  collectionContacts.UpdateOne(filterMerge, update); 

                }

                if (updateResult.IsAcknowledged==false) 
                {
                    throw new Exception("UpdateFailed");
                }          

            }catch(Exception ex){
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }


        /// <summary>
        /// Fetches a contact by id and returns it only when it has GroupCollab set. A contact
        /// without GroupCollab yields an ErrorMessage naming the guid and leaves Result null.
        /// </summary>
        public CResult<CContact> GetGroupCollab(string groupCollabGuid){

            var result = new CResult<CContact>();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();

                var filterGuid = Builders<CContact>.Filter.Eq("_id", groupCollabGuid);
                var collabData = collectionContacts.Find(filterGuid).FirstOrDefault();

                // A missing contact leaves collabData null, so the exception here becomes the
                // error message.
                if(collabData.GroupCollab == null){
                    throw new Exception(groupCollabGuid+" No a collaboration group");
                }

                result.Result = collabData;

            }catch(Exception ex){
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Finds one group contact with the given domain and Type whose owner and member lists each
        /// contain all the given guids. Stored lists may hold extra guids and order does not
        /// matter: owners [a,b,c] match ownerguids [b,a]. A null name drops the Firstname
        /// condition. With several matches, the first one the server returns is used.
        /// </summary>
        public CResult<CContact> GetContactGroupCollab(string domainGuid, string name, string[] ownerguids, string[] userguids, int type){

            var result = new CResult<CContact>();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();

                var filterDomain = Builders<CContact>.Filter.And(
                    Builders<CContact>.Filter.Eq("DomainGuid", domainGuid),
                    Builders<CContact>.Filter.Eq("Type", type)
                );

                if(name!=null){
                    filterDomain = Builders<CContact>.Filter.And(filterDomain,
                        Builders<CContact>.Filter.Eq("Firstname", name)
                    );        
                }

                var filterMerge = Builders<CContact>.Filter.And(filterDomain,
                    Builders<CContact>.Filter.All("GroupCollab.Ownerguids", ownerguids),
                    Builders<CContact>.Filter.All("GroupCollab.Userguids", userguids)
                );    

                result.Result = collectionContacts.Find(filterMerge).Limit(1).FirstOrDefault();

            }catch(Exception ex){

                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Lists the group contacts that have userguid as a member. Equality against the Userguids
        /// array matches when any element equals userguid; appearing only in Ownerguids is not
        /// enough. The default type -1 selects types 2 and 3 together; any other value filters on
        /// exactly that Type. No match gives an empty array.
        /// </summary>
        public CResult<CContact[]> GetAllGroupCollab(string userguid, int type=-1){

            var result = new CResult<CContact[]>();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();
                var filterUser = Builders<CContact>.Filter.Eq("GroupCollab.Userguids", userguid);
                FilterDefinition<CContact> filterMerge;

                if(type==-1){

                    filterMerge = Builders<CContact>.Filter.And(
                        filterUser,
                        Builders<CContact>.Filter.Or(
                            Builders<CContact>.Filter.Eq("Type", 2), // temp group
                            Builders<CContact>.Filter.Eq("Type", 3)  //duo group
                        )
                    ); 

                }else{

                    filterMerge = Builders<CContact>.Filter.And(
                        filterUser,
                        Builders<CContact>.Filter.Eq("Type", type)
                    );
                }

                result.Result = collectionContacts.Find(filterMerge).ToList().ToArray();

            }catch(Exception ex){
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Removes the given guids from both the member and owner lists of every Type 2 group in a
        /// single UpdateMany. Chaining the second PullAll onto the first combines both into one
        /// update document. Groups whose lists end up empty stay in the collection. Exceptions only
        /// set ErrorMessage and are not logged here.
        /// </summary>
        public CResult DeleteUsersFromGroups(string[] userguids){

            var result = new CResult();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();
                
                var filter = Builders<CContact>.Filter.Eq("Type", 2); // Only temp groups
        
                var pullUserFromUsers = Builders<CContact>.Update.PullAll("GroupCollab.Userguids", userguids);
                var pullFromUsers = pullUserFromUsers.PullAll("GroupCollab.Ownerguids", userguids);    

                var del = collectionContacts.UpdateMany(filter, pullFromUsers);

                if (!del.IsAcknowledged){
                    throw new Exception("UpdateFailed");
                }

                // Logs the modified count when the server reports it and falls back to the matched
                // count otherwise.
                CLogger.Debug("count users={0} del={1}}", userguids!=null ? userguids.Length : 0, del.IsModifiedCountAvailable ? del.ModifiedCount : del.MatchedCount);

            }catch(Exception ex){
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// For Type 3 groups only the owner lists are pulled, so the member lists keep these guids.
        /// As in the temp-group method, exceptions set ErrorMessage without being logged.
        /// </summary>
        public CResult DeleteUsersFromDuoGroups(string[] userguids){

            var result = new CResult();

            try{

                var collectionContacts = _databaseMongo.getCollection<CContact>();
                
                var filterDuo = Builders<CContact>.Filter.Eq("Type", 3); // Only DUO groups           
                var pullUsersOwnersDuo = Builders<CContact>.Update.PullAll("GroupCollab.Ownerguids", userguids);        

                if (!collectionContacts.UpdateMany(filterDuo, pullUsersOwnersDuo).IsAcknowledged){
                    throw new Exception("UpdateFailed");
                }

                var noempty = Builders<CContact>.Filter.And(filterDuo, Builders<CContact>.Filter.Size("GroupCollab.Ownerguids", 0));    

                CLogger.Debug("count users={0} query={1}}", userguids!=null ? userguids.Length : 0, noempty.ToString());

            }catch(Exception ex){
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Runs the temp-group removal and then the duo removal. The returned CResult comes from
        /// the duo call alone; the result of the first call is discarded.
        /// </summary>
        public CResult DeleteUsersFromAllGroups(string[] userguids){
            
            CLogger.Debug("count users={0}", userguids!=null ? userguids.Length : 0);
            this.DeleteUsersFromGroups(userguids);
            return this.DeleteUsersFromDuoGroups(userguids);
        }    
  
        /// <summary>
        /// Maps null, empty or whitespace-only strings to BSON null, and keeps any other string,
        /// surrounding spaces included, as a BSON string.
        /// </summary>
        private BsonValue bsonStringCreate(string value){
            if(string.IsNullOrWhiteSpace(value)){
                return BsonNull.Value;
            }else{
                return BsonString.Create(value);
            }
        }   
    }



}

/*
 * Builds MongoDB filters over the CDocument collection, and one over CCurrentConversation, from
 * access-list strings, person guids, phone numbers and action-type or free-text search terms, then
 * runs them sorted by CreateOn. Most public methods follow one path. getACLSQuery turns the
 * caller's prefixed ACL strings into an access clause, or null for no restriction. The method then
 * ANDs in person, owner or phone constraints, one of the setQueryActionType overloads narrows the
 * result by action type, and documents are fetched newest first with 1-based paging. The
 * date-based methods instead fetch a window of count documents before or after a reference time.
 * No state is shared between calls beyond the database wrapper given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;

using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Holds one database wrapper and rebuilds every filter from its arguments on each call, so an
    /// instance carries no query state from one call to the next.
    /// </summary>
    public class CQueriesDocuments
    {
        /// <summary>
        /// Database wrapper that supplies the typed collections and the Save used for new
        /// conversations; it is set once in the constructor and read by every query.
        /// </summary>
        CDatabaseMongo _databaseMongo;

        public CQueriesDocuments(CDatabaseMongo databaseMongo)
        {
            _databaseMongo = databaseMongo;
        }

        /// <summary>
        /// Returns the whole CDocument collection with no access, type or paging restriction; the
        /// always-true predicate becomes an empty filter.
        /// </summary>
        public List<CDocument> GetDocuments()
        {
            var collection = _databaseMongo.getCollection<CDocument>();
            
            return collection.Find(_ => true).ToList();
        }

        /// <summary>
        /// Older search path: ACL strings are matched raw against the Acls array, without the u|,
        /// g|, d| prefix parsing that getACLSQuery performs, so an entry such as "u|A" only matches
        /// an Acls element equal to that full string.
        /// </summary>
        [Obsolete]
        public List<CDocument> GetDocumentsWithAcls(string[] acls, int pageNumber, int pagelength, string search)
        {
            var collection = _databaseMongo.getCollection<CDocument>();

            var filter = Builders<CDocument>.Filter.In("Acls", new BsonArray(acls));

            if (!string.IsNullOrWhiteSpace(search))
            {
                // The search text is used only when it has the form fieldEQvalue with a non-empty
                // field part; IndexOf > 0 rejects text starting with EQ and text without it, and
                // any other search text is ignored.
                if (search.IndexOf("EQ") > 0)
                {
                    // The split is limited to two pieces so a value that itself contains EQ stays
                    // whole; for " ToPhone EQ 555 " the trimmed parts give Eq("ToPhone", "555"),
                    // with the value compared as a string.
                    string[] searchTerms = search.Split(new string[] { "EQ" }, 2, StringSplitOptions.None);
                    var filterAux = Builders<CDocument>.Filter.Eq(searchTerms[0].Trim(), searchTerms[1].Trim());
                    filter = Builders<CDocument>.Filter.And(filter, filterAux);
                }
            }


            // Pages are 1-based: page 1 with length 20 skips 0 documents, and page 3 skips 40 and
            // returns documents 41 to 60 in newest-first order.
            return collection.Find(filter).SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();
        }

        /// <summary>
        /// Lists documents addressed to one person (ToGuid), optionally widened by SMS documents
        /// sent to the given mobile numbers, then narrowed by an action type enum and paged newest
        /// first.
        /// </summary>
        public List<CDocument> GetPersonDocumentsByTypeWithAcls(string userGuidRequester, string userGuidRequested, string personGuid,string[] acls, int pageNumber, int pagelength, EActionType search, string[] mobileNumbersForSMS = null)
        
        {
            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> query = null;

            // A null ACL clause means no access restriction, so only the person constraint is used
            // in that case.
            var queryAcls = getACLSQuery(acls);

            if (queryAcls == null)
            {
                query = Builders<CDocument>.Filter.Eq("ToGuid", personGuid);
            }
            else
            {
                query = Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Eq("ToGuid", personGuid));
            }

            // The SMS branch matches SMS documents with a fixed ToGuid, a ToPhone in the given
            // list and Sms.direction 1, under the same ACL clause; it is ORed with the person
            // branch, giving (acl AND ToGuid=person) OR (acl AND sms conditions).
            if (mobileNumbersForSMS!=null && mobileNumbersForSMS.Length > 0)
            {
                var filterSMS = Builders<CDocument>.Filter.And(Builders<CDocument>.Filter.Eq("ActionType", EActionType.SMS),
                    Builders<CDocument>.Filter.Eq("ToGuid", "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B"),
                    Builders<CDocument>.Filter.In("ToPhone", new BsonArray(mobileNumbersForSMS)),
                    Builders<CDocument>.Filter.Eq("Sms.direction", 1)); //EMessageDirection

                queryAcls = queryAcls == null ? filterSMS : Builders<CDocument>.Filter.And(queryAcls,filterSMS);

                query = Builders<CDocument>.Filter.Or(query,queryAcls);
            }

             // The type switch runs after the SMS OR, so it ANDs onto the whole combined filter
             // and constrains both branches; with CALL_RECEIVED, for example, the SMS branch can
             // no longer match, because it requires ActionType SMS while the added clause requires
             // CALL.
             switch (search)
            {
                // Call sub-types are stored as ActionType CALL plus flags: a made call means
                // IncomingCall 0 and Success 1.
                case EActionType.CALL_MADE:
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    query = 
                    Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    query = Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("Call.Success",1));
                    break;

                // A received call requires only IncomingCall 1, whatever its Success value.
                case EActionType.CALL_RECEIVED:
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 1));
                    break;

                // Missed-made is an outgoing call (IncomingCall 0) with Success 0.
                case EActionType.CALL_MISSED_MADE:
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("Call.Success", 0));
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    break;

                // Excludes calls and keeps every other action type.
                case EActionType.ALLTYPES_EXCEPT_CALL:
                    query = 
                        Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL)));
                    break;

                // ALLTYPES adds no type condition.
                case EActionType.ALLTYPES:
                    break;
                
                // Any other value, including SMS and CALL itself, becomes a plain ActionType
                // equality; ALLTYPES_WITH_MYCALLS is not remapped here, unlike in
                // GetMyDocumentsByTypeWithAcls.
                default:
                    query = 
                    Builders<CDocument>.Filter.And(query,Builders<CDocument>.Filter.Eq("ActionType", search));
                    break;
            }
            

            return collection.Find(query).
                                SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();
        }

        /// <summary>
        /// Lists documents visible through the ACLs, narrowed by action type and, for call types,
        /// restricted to calls owned by ownerGuid; no person constraint is applied.
        /// </summary>
        public List<CDocument> GetMyDocumentsByTypeWithAcls(string ownerGuid, string personGuid, string[] acls, int pageNumber, int pagelength, EActionType search, bool querySMS = false)
        {
            List<CDocument> query = null;

            var collection = _databaseMongo.getCollection<CDocument>();

            //to merge my calls
            EActionType searchType = search == EActionType.ALLTYPES_WITH_MYCALLS ? EActionType.CALL : search;

            FilterDefinition<CDocument> queryAcls = null;

            queryAcls = getACLSQuery(acls);

            // The switch uses searchType, where ALLTYPES_WITH_MYCALLS is remapped to CALL and
            // reaches the default case as ActionType = CALL; the owner checks below still test the
            // original search value, so that remapped case is not restricted to ownerGuid.
            switch (searchType)
            {
                // Each case checks for a null ACL clause first, so the type condition stands alone
                // instead of being ANDed with null.
                case EActionType.CALL_MADE:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    queryAcls = 
                    Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    queryAcls = Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.Success",1));
                    break;

                case EActionType.CALL_RECEIVED:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    queryAcls = 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 1));
                    break;

                case EActionType.CALL_MISSED_MADE:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    queryAcls = 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.Success", 0));
                    queryAcls = 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    break;

                case EActionType.ALLTYPES_EXCEPT_CALL:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL)) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL)));
                    break;

                case EActionType.ALLTYPES:
                    break;
                
                default:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", searchType) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", searchType));
                    break;
            }

            // Only the explicit call types CALL, CALL_MADE, CALL_RECEIVED and CALL_MISSED_MADE add
            // the owner condition; other types return documents of any owner that the ACLs allow.
            if ((search == EActionType.CALL || search == EActionType.CALL_MADE || search == EActionType.CALL_RECEIVED || search == EActionType.CALL_MISSED_MADE))
                queryAcls = queryAcls == null ? Builders<CDocument>.Filter.Eq("OwnerGuid", ownerGuid) : Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Eq("OwnerGuid", ownerGuid));

             // With no ACLs and ALLTYPES the filter stays null and Filter.Empty is used, so the
             // whole collection is paged.
             query = 
                        collection.Find(queryAcls ?? Builders<CDocument>.Filter.Empty).
                                            SortByDescending(d => d.CreateOn).
                                            Skip((pageNumber - 1) * pagelength).
                                            Limit(pagelength).ToList();

            // The same call types are filtered again in memory after paging, keeping only
            // documents whose OwnerGuid equals ownerGuid.
            if ((search == EActionType.CALL || search == EActionType.CALL_MADE || search == EActionType.CALL_RECEIVED || search == EActionType.CALL_MISSED_MADE))
            {
                var queryAuxFilter = query.Where(u => u.OwnerGuid != ownerGuid);
                query = query.Except(queryAuxFilter).ToList();
            }

            return query;

        }

        /// <summary>
        /// Lists documents visible through the ACLs and narrowed by the string search syntax of
        /// setQueryActionType; ownerGuid and personGuid play no part in the filter.
        /// </summary>
        public List<CDocument> GetMyDocumentsWithAcls(string ownerGuid, string personGuid, string[] acls, int pageNumber, int pagelength, string search, bool querySMS = false)
        {
            FilterDefinition<CDocument> queryAcls = null;

            var collection = _databaseMongo.getCollection<CDocument>();

            queryAcls = getACLSQuery(acls);

            // An empty BsonDocument converts implicitly to a match-everything filter, so the
            // search overload always receives a non-null filter to AND onto when no ACLs are
            // given.
            if (queryAcls == null)
                queryAcls = new BsonDocument();

            setQueryActionType(ref queryAcls, search);

            if (queryAcls!=null) 
                return collection.Find(queryAcls).
                                SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();
            else
                return new List<CDocument>();

        }


        /// <summary>
        /// Lists documents where the person is either the recipient (ToGuid) or the owner
        /// (OwnerGuid), within the ACLs, plus optional SMS documents for the given numbers.
        /// </summary>
        public List<CDocument> GetMyPersonDocumentsWithAcls(string personGuid, string[] acls, int pageNumber, int pagelength, string search, string[] mobileNumbersForSMS = null)
        {
            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> queryAcls = getACLSQuery(acls);

            var query = queryAcls == null ? Builders<CDocument>.Filter.Or( Builders<CDocument>.Filter.Eq("ToGuid", personGuid), Builders<CDocument>.Filter.Eq("OwnerGuid", personGuid)) :
                Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Or(Builders<CDocument>.Filter.Eq("ToGuid", personGuid), Builders<CDocument>.Filter.Eq("OwnerGuid", personGuid)));
            
            // Applied before the SMS branch is ORed in, so search terms constrain only the person
            // branch, and matching SMS documents are returned whatever the search says.
            setQueryActionType(ref query, search);

            // Same SMS branch as the other person queries: fixed ToGuid, ToPhone in the list and
            // Sms.direction 1, ANDed with the ACL clause when one exists.
            if (mobileNumbersForSMS!=null && mobileNumbersForSMS.Length > 0)
            {
                var filterSMS = Builders<CDocument>.Filter.And(Builders<CDocument>.Filter.Eq("ActionType", EActionType.SMS),
                    Builders<CDocument>.Filter.Eq("ToGuid", "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B"),
                    Builders<CDocument>.Filter.In("ToPhone", new BsonArray(mobileNumbersForSMS)),
                    Builders<CDocument>.Filter.Eq("Sms.direction", 1)); //EMessageDirection

                queryAcls = queryAcls == null? filterSMS : Builders<CDocument>.Filter.And(queryAcls,filterSMS);

                query = Builders<CDocument>.Filter.Or(query,queryAcls);
            }

            return collection.Find(query).
                                SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();

        }

        /// <summary>
        /// Lists documents sent to one phone number (ToPhone), within the ACLs and the search; with
        /// no usable ACL entries it returns null rather than an empty list, so callers must handle
        /// null.
        /// </summary>
        public List<CDocument> GetMyPersonDocumentsByNumberWithAcls(string number, string[] acls, int pageNumber, int pagelength, string search)
        {
            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> queryAcls = getACLSQuery(acls);

            if (queryAcls!=null) 
            {
                // Search conditions are ANDed onto the ACL clause before the phone condition is
                // added; every part is joined with AND, so their order does not change which
                // documents match.
                setQueryActionType(ref queryAcls, search);

                FilterDefinition<CDocument> query = Builders<CDocument>.Filter.Eq("ToPhone", number);

                queryAcls = Builders<CDocument>.Filter.And(queryAcls, query);

                return collection.Find(queryAcls).
                                SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();

            }
            else
                return null;

        }

        /// <summary>
        /// Single-person variant: documents whose ToGuid is the person, within the ACLs and the
        /// search, plus optional SMS documents for the given numbers, ORed in after the search is
        /// applied.
        /// </summary>
        public List<CDocument> GetPersonDocumentsWithAcls(string personGuid, string[] acls, int pageNumber, int pagelength, string search, string[] mobileNumbersForSMS = null)
        {

            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> queryAcls = getACLSQuery(acls);

            var query = queryAcls == null ? Builders<CDocument>.Filter.Eq("ToGuid", personGuid) :
                    Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Eq("ToGuid", personGuid));

            setQueryActionType(ref query, search);

            if (mobileNumbersForSMS!=null && mobileNumbersForSMS.Length > 0)
            {
                var filterSMS = Builders<CDocument>.Filter.And(Builders<CDocument>.Filter.Eq("ActionType", EActionType.SMS),
                    Builders<CDocument>.Filter.Eq("ToGuid", "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B"),
                    Builders<CDocument>.Filter.In("ToPhone", new BsonArray(mobileNumbersForSMS)),
                     Builders<CDocument>.Filter.Eq("Sms.direction", 1)); //EMessageDirection

                queryAcls = queryAcls == null? filterSMS : Builders<CDocument>.Filter.And(queryAcls,filterSMS);

                // ORing after setQueryActionType means the SMS branch keeps only its own
                // conditions and the ACL clause, not the search terms.
                query = Builders<CDocument>.Filter.Or(query,queryAcls);
            }

            return collection.Find(query).
                                SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();

        }

        /// <summary>
        /// Multi-person variant that matches documents addressed to any of the given person guids.
        /// </summary>
        public List<CDocument> GetPersonDocumentsWithAcls(string[] personGuids, string[] acls, int pageNumber, int pagelength, string search, string[] mobileNumbersForSMS = null)
        {

            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> queryAcls = getACLSQuery(acls);
            FilterDefinition<CDocument> query = null;

            // Builds one clause per guid and ORs them; for guids P1 and P2 with ACL clause A the
            // result is (A AND ToGuid=P1) OR (A AND ToGuid=P2), with A repeated in each branch.
            foreach (var personGuid in personGuids)
            {
                var auxQuery = queryAcls == null ? Builders<CDocument>.Filter.Eq("ToGuid", personGuid) :
                    Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Eq("ToGuid", personGuid));

                if (query == null)
                    query = auxQuery;
                else
                    query = Builders<CDocument>.Filter.Or(query, auxQuery);
            }

            // Search terms are ANDed onto the whole OR of person clauses, before the SMS branch is
            // added.
            setQueryActionType(ref query, search);

            if (mobileNumbersForSMS!=null && mobileNumbersForSMS.Length > 0)
            {
                var filterSMS = Builders<CDocument>.Filter.And(Builders<CDocument>.Filter.Eq("ActionType", EActionType.SMS),
                    Builders<CDocument>.Filter.Eq("ToGuid", "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B"),
                    Builders<CDocument>.Filter.In("ToPhone", new BsonArray(mobileNumbersForSMS)),
                    Builders<CDocument>.Filter.Eq("Sms.direction", 1)); //EMessageDirection

                queryAcls = queryAcls == null? filterSMS : Builders<CDocument>.Filter.And(queryAcls,filterSMS);

                query = Builders<CDocument>.Filter.Or(query,queryAcls);
            }

            var docs = collection.Find(query).
                                SortByDescending(d => d.CreateOn).
                                Skip((pageNumber - 1) * pagelength).
                                Limit(pagelength).ToList();

            return docs;

        }

        /// <summary>
        /// Returns up to count documents for any of the given persons, strictly before or strictly
        /// after referenceDate, always in ascending CreateOn order; no paging is used.
        /// </summary>
        public List<CDocument> GetPersonDocumentsByDateWithAcls(string[] personGuids, string[] acls, DateTime referenceDate, ESortDateDirection direction, int count, string search)

        {
            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> queryAcls = getACLSQuery(acls);
            FilterDefinition<CDocument> query = null;

            foreach (var personGuid in personGuids)
            {
                var auxQuery = queryAcls == null ? Builders<CDocument>.Filter.Eq("ToGuid", personGuid) :
                    Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Eq("ToGuid", personGuid));

                if (query == null)
                    query = auxQuery;
                else
                    query = Builders<CDocument>.Filter.Or(query, auxQuery);
            }

            setQueryActionType(ref query, search);

            // Descending fetches documents older than referenceDate (Lt) and ascending fetches
            // newer ones (Gt); a document stamped exactly at referenceDate falls in neither
            // window.
            var dateFilter = direction == ESortDateDirection.Descending ? Builders<CDocument>.Filter.Lt("CreateOn", referenceDate) : Builders<CDocument>.Filter.Gt("CreateOn", referenceDate);

            query = Builders<CDocument>.Filter.And(query, dateFilter);

            // Sorting toward referenceDate before Limit keeps the count documents nearest to it:
            // descending takes the newest count before the date, ascending the oldest count after
            // it.
            var docs = new List<CDocument>(direction == ESortDateDirection.Descending ? collection.Find(query).
                SortByDescending(d => d.CreateOn).
                Limit(count).ToList() : collection.Find(query).
                SortBy(d => d.CreateOn).
                Limit(count).ToList());

            // Reversing the descending result restores oldest-first order; with reference 10:00
            // and count 3, documents at 9:50, 9:40 and 9:30 are fetched and returned as 9:30,
            // 9:40, 9:50.
            if (direction == ESortDateDirection.Descending)
                docs.Reverse();

            return docs;
        }

        /// <summary>
        /// Date-window variant for the caller's own view: ACL and action type enum filter, no
        /// person constraint and, for call types, only documents owned by ownerGuid.
        /// </summary>
        public List<CDocument> GetMyDocumentsByDateWithAcls(string ownerGuid, string[] acls, DateTime referenceDate, ESortDateDirection direction, int count, EActionType type)

        {
            var collection = _databaseMongo.getCollection<CDocument>();

            FilterDefinition<CDocument> queryAcls = getACLSQuery(acls);

            // This overload maps ALLTYPES_WITH_MYCALLS to CALL, but the owner check below tests
            // the unmapped type, so that value returns calls of any owner.
            setQueryActionType(ref queryAcls, type);

            var dateFilter = direction == ESortDateDirection.Descending ? Builders<CDocument>.Filter.Lt("CreateOn", referenceDate) : Builders<CDocument>.Filter.Gt("CreateOn", referenceDate);

            // The date condition covers the case where neither the ACLs nor the type added
            // anything, so the final filter is never null.
            queryAcls = queryAcls == null ? dateFilter : Builders<CDocument>.Filter.And(queryAcls, dateFilter);

            if ((type == EActionType.CALL || type == EActionType.CALL_MADE || type == EActionType.CALL_RECEIVED || type == EActionType.CALL_MISSED_MADE))
                queryAcls = Builders<CDocument>.Filter.And(queryAcls, Builders<CDocument>.Filter.Eq("OwnerGuid", ownerGuid));

            var docs = direction == ESortDateDirection.Descending ? collection.Find(queryAcls).
                                                SortByDescending(d => d.CreateOn).
                                                Limit(count).ToList() : collection.Find(queryAcls).
                                                SortBy(d => d.CreateOn).
                                                Limit(count).ToList();

            // In-memory pass keeping only documents owned by ownerGuid; it runs before the reverse
            // and does not change the order of the remaining documents.
            if ((type == EActionType.CALL || type == EActionType.CALL_MADE || type == EActionType.CALL_RECEIVED || type == EActionType.CALL_MISSED_MADE))
            {
                var queryAuxFilter = docs.Where(u => u.OwnerGuid != ownerGuid);
                docs = docs.Except(queryAuxFilter).ToList();
            }

            // Reversed so both directions return oldest first.
            if (direction == ESortDateDirection.Descending)
                docs.Reverse();

            return docs;
        }

        /// <summary>
        /// Enum overload that ANDs the condition for one action type onto an existing filter, or
        /// starts a new filter when it is null; ALLTYPES leaves the filter unchanged, which can
        /// leave it null.
        /// </summary>
        private void setQueryActionType(ref FilterDefinition<CDocument> queryAcls, EActionType type)
        {
          // ALLTYPES_WITH_MYCALLS is treated as CALL and reaches the default case, becoming
          // ActionType = CALL.
          EActionType queryType = type == EActionType.ALLTYPES_WITH_MYCALLS ? EActionType.CALL  : type;
          switch (queryType)
            {
                case EActionType.CALL_MADE:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    queryAcls = Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    queryAcls = 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.Success", 1));
                    break;

                case EActionType.CALL_RECEIVED:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    queryAcls = Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 1));
                    break;

                case EActionType.CALL_MISSED_MADE:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    queryAcls = Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.Success", 0));
                    queryAcls = 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    break;

                case EActionType.ALLTYPES_EXCEPT_CALL:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL)) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL)));
                    break;

                case EActionType.ALLTYPES:
                    break;
                
                default:
                    queryAcls = queryAcls == null? Builders<CDocument>.Filter.Eq("ActionType", queryType) : 
                        Builders<CDocument>.Filter.And(queryAcls,Builders<CDocument>.Filter.Eq("ActionType", queryType));
                    break;
            } 
        }
        
        /// <summary>
        /// Finds the conversation whose PersonGuids holds exactly the given guids in any order,
        /// creates and saves one if none exists, and returns its Guid.
        /// </summary>
        public string GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            var collection = _databaseMongo.getCollection<CCurrentConversation>();
            // $all alone would also match conversations with extra members; the $size condition
            // pins the array length, so for [A,B] a conversation with [B,A] matches but one with
            // [A,B,C] does not.
            var query = Builders<CCurrentConversation>.Filter.And(
                Builders<CCurrentConversation>.Filter.All("PersonGuids", personGuids),
                Builders<CCurrentConversation>.Filter.Size("PersonGuids", personGuids.Length));
            
            // If several conversations share the same set of guids, only the first match is used.
            var cursor = collection.Find(query).FirstOrDefault();

            if (cursor == null)
            {
                // The new conversation stores the guids in the order given and is saved through
                // the database wrapper before its Guid is read.
                cursor = new CCurrentConversation();
                cursor.PersonGuids = personGuids.ToList();
                _databaseMongo.Save(cursor);

            }

            return cursor.Guid;
        }


        /// <summary>
        /// String overload of the search syntax: terms are separated by '|', and each is either
        /// fieldEQvalue, which ANDs an equality on that field, or the name of an action type.
        /// Action-type terms are ORed together and the group is ANDed once onto the filter. For
        /// "SMS|CALL_RECEIVED" the filter gains (ActionType = SMS) OR (ActionType = CALL AND
        /// Call.IncomingCall = 1).
        /// </summary>
        private void setQueryActionType(ref FilterDefinition<CDocument> query, string search)
        {
            if (!string.IsNullOrWhiteSpace(search))
            {
                string[] searchTerms = search.Split(new char[] { '|' });

                FilterDefinition<CDocument> queryAux = null;

                // With two or more terms, field equalities and action types can be mixed in any
                // order; the branches below handle a single term.
                if (searchTerms!=null && searchTerms.Length > 1)
                {
                    foreach (var searchTerm in searchTerms)
                    {
                        // Unlike the obsolete search, field and value are not trimmed here, so
                        // spaces around EQ become part of the field name or the value.
                        if (searchTerm.IndexOf("EQ") > 0)
                        {
                            string[] searchTerms1 = searchTerm.Split(new string[] { "EQ" }, 2, StringSplitOptions.None);
                            query = Builders<CDocument>.Filter.And(query, Builders<CDocument>.Filter.Eq(searchTerms1[0], searchTerms1[1]));
                        }
                        else
                        {
                            //search with fotos, videos, calls...
                            EActionType enumValue;
                            // Enum.TryParse without ignoreCase is case-sensitive and also accepts
                            // numeric strings; terms that fail to parse are skipped without any
                            // error.
                            if (Enum.TryParse<EActionType>(searchTerm, out enumValue))
                            {
                                // ALLTYPES_WITH_MYCALLS is not remapped on this path, so the
                                // helper turns it into a literal ActionType equality.
                                var queryActionTypeAux = setQueryActionType(enumValue);
                                queryAux = queryAux == null ? queryActionTypeAux : Builders<CDocument>.Filter.Or(queryAux, queryActionTypeAux);
                            }
                        }
                    }
                }
                else if (searchTerms[0].IndexOf("EQ") > 0)
                {
                    string[] searchTerms1 = searchTerms[0].Split(new string[] { "EQ" }, 2, StringSplitOptions.None);
                    query = Builders<CDocument>.Filter.And(query, Builders<CDocument>.Filter.Eq(searchTerms1[0], searchTerms1[1]));
                }
                else
                {
                    //search with fotos, videos, calls...
                    EActionType enumValue;
                    // A single term that is neither fieldEQvalue nor a parseable action type adds
                    // no condition.
                    if (searchTerms!=null && searchTerms.Length > 0 && Enum.TryParse<EActionType>(searchTerms[0], out enumValue))
                    {
                        // For ALLTYPES the helper returns null, so nothing is added.
                        queryAux = setQueryActionType(enumValue);
                    }

                }

                //attribute to original query
                if (queryAux != null)
                {
                    // The OR group is ANDed after all field equalities, so every field term
                    // applies to every action type in the group.
                    query = Builders<CDocument>.Filter.And(query, queryAux);
                }
            }

        }

        /// <summary>
        /// Builds the stand-alone condition for one action type, using the same call sub-type rules
        /// as the other switches; it returns null for ALLTYPES so callers can tell that no
        /// condition applies.
        /// </summary>
        private FilterDefinition<CDocument> setQueryActionType(EActionType search)
        {
            FilterDefinition<CDocument> queryAux = null;

            switch (search)
            {
                case EActionType.CALL_MADE:
                    queryAux = Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL);
                    queryAux = Builders<CDocument>.Filter.And(queryAux, Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    queryAux = Builders<CDocument>.Filter.And(queryAux, Builders<CDocument>.Filter.Eq("Call.Success", 1));
                    break;

                case EActionType.CALL_RECEIVED:
                    queryAux = Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL);
                    queryAux = Builders<CDocument>.Filter.And(queryAux, Builders<CDocument>.Filter.Eq("Call.IncomingCall", 1));
                    break;

                case EActionType.CALL_MISSED_MADE:
                    queryAux = Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL);
                    queryAux = Builders<CDocument>.Filter.And(queryAux, Builders<CDocument>.Filter.Eq("Call.Success", 0));
                    queryAux = Builders<CDocument>.Filter.And(queryAux, Builders<CDocument>.Filter.Eq("Call.IncomingCall", 0));
                    break;

                case EActionType.ALLTYPES_EXCEPT_CALL:
                    queryAux = Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.Eq("ActionType", EActionType.CALL));
                    break;

                case EActionType.ALLTYPES:
                    break;

                default:
                    queryAux = Builders<CDocument>.Filter.Eq("ActionType", search);
                    break;
            }

            return queryAux;
        }

        /// <summary>
        /// Turns prefixed ACL strings into an access clause: "u|" entries are user ids, "g|"
        /// entries group ids and "d|" entries a third id list, each with the two-character prefix
        /// stripped. Entries with any other prefix are ignored. It returns null when acls is null,
        /// empty or has no recognised entries, and callers treat null as no restriction.
        /// </summary>
        private FilterDefinition<CDocument> getACLSQuery(string[] acls)
        {
            FilterDefinition<CDocument> queryAcls = null;

            if (acls != null && acls.Length > 0)
            {
                var acls_u = acls.Where(a => a.IndexOf("u|") == 0).Select(a => a.Substring(2)).ToArray();
                var acls_g = acls.Where(a => a.IndexOf("g|") == 0).Select(a => a.Substring(2)).ToArray();
                var acls_d = acls.Where(a => a.IndexOf("d|") == 0).Select(a => a.Substring(2)).ToArray();

                FilterDefinition<CDocument> queryUserAcl = null;
                FilterDefinition<CDocument> queryGroupAcl = null;
                FilterDefinition<CDocument> queryDeniedUserAcl = null;

                if (acls_u != null && acls_u.Length > 0)
                { //include user's document or where is in acl's field)
                    // User ids match any document whose Acls array holds one of them; AclsDeny is
                    // not consulted for this clause.
                    queryUserAcl = Builders<CDocument>.Filter.In("Acls", BsonArray.Create(acls_u));
                }

                if (acls_g != null && acls_g.Length > 0)
                { //include user's document or where is in acl's field)
                    // A group match is dropped when AclsDeny names any of the group or user ids;
                    // documents without AclsDeny still pass, and Union removes duplicate ids.
                    var acls_combined = acls_u != null ? acls_g.Union(acls_u) : acls_g;
                    queryGroupAcl = Builders<CDocument>.Filter.And(Builders<CDocument>.Filter.In("Acls", BsonArray.Create(acls_g)),
                                    Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.In("AclsDeny", BsonArray.Create(acls_combined))));
                }



                if (acls_d != null && acls_d.Length > 0)
                { //include user's document or where is in acl's field)
                    // The d| clause requires Acls to hold a d id and excludes documents whose
                    // AclsDeny holds any d, g or u id.
                    var acls_d2 = acls_g != null ? acls_d.Union(acls_g) : acls_d;
                    var acls_combined = acls_u != null ? acls_d2.Union(acls_u) : acls_d2;
                    queryDeniedUserAcl = Builders<CDocument>.Filter.And(Builders<CDocument>.Filter.In("Acls", new BsonArray(acls_d)),
                        Builders<CDocument>.Filter.Not(Builders<CDocument>.Filter.In("AclsDeny", new BsonArray(acls_combined))));
                }


                //merge


                List<FilterDefinition<CDocument>> query = new List<FilterDefinition<CDocument>>();

                if (queryUserAcl != null)
                    query.Add(queryUserAcl);

                if (queryGroupAcl != null)
                    query.Add(queryGroupAcl);

                if (queryDeniedUserAcl != null)
                    query.Add(queryDeniedUserAcl);


                // The clauses are ORed, so a document passes when any one of them grants access;
                // for {"u|A","g|G"} the result is (Acls has A) OR (Acls has G AND AclsDeny has
                // neither G nor A).
                if (query.Count > 0)
                {
                    queryAcls = Builders<CDocument>.Filter.Or(query.ToArray());
                }

            }


            return queryAcls;
        }

    }
}

/*
 * Looks up a user contact by email address in the MongoDB contacts collection, using the database
 * wrapper passed in at construction.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using MongoDB.Bson;
using MongoDB.Driver;
using RaldaNo;
using TWS_Logger;

namespace DorsaLix
{
    public class CQueriesUsers
    {
        private CDatabaseMongo _databaseMongo;

        public CQueriesUsers(CDatabaseMongo databaseMongo)
        {
            _databaseMongo = databaseMongo;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="email">Email.</param>
        public CContact GetUserByEmail(string email)
        {
            try
            {
                var collection = _databaseMongo.getCollection<CContact>();

                // The address is lowercased before matching. The dotted path matches a contact
                // when any entry of its Emails array has that Value.
                var query = Builders<CContact>.Filter.Eq<string>("Emails.Value", email.ToLower());

                var results = collection.Find(query).ToList();
                // Several contacts can share an address; all matches are loaded and the first
                // flagged IsUser is returned, or null if none is.
                var user = results.FirstOrDefault(u => u.IsUser == true);

                return user;
            }
            catch (Exception exc)
            {
                // Any failure, including a null email throwing in ToLower, is logged and ends in a
                // null return, the same result as no match.
                CLogger.Error(exc);
            }
            return null;
        }
    } 
}

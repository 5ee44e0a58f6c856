using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;

namespace DorsaLix
{
    /// <summary>
    /// Id generator for the billing records keyed by an int: the next id is the highest id of the
    /// collection plus one (1 for an empty collection). An id already set (not 0) is kept.
    /// </summary>
    public class CIntIdGenerator<T> : IIdGenerator
    {
        public object GenerateId(object container, object document)
        {
            IMongoCollection<T> collection = (IMongoCollection<T>)container;
            BsonDocument last = collection.Find(FilterDefinition<T>.Empty)
                .Sort(Builders<T>.Sort.Descending("_id"))
                .Project(Builders<T>.Projection.Include("_id"))
                .Limit(1)
                .FirstOrDefault();
            return last == null ? 1 : last["_id"].ToInt32() + 1;
        }

        public bool IsEmpty(object id)
        {
            return id == null || (int)id == 0;
        }
    }
}

namespace ZenvoTec.LocalDatabase
{
    using LiteDB;
    using DorsaLix;
    using ZenvoTec.Interfaces;
    using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;

    /// <summary>
    /// CRelationCallDb
    /// </summary>
    /// <seealso cref="ILiteDatabase" />
    public class CRelationCallDb : ILiteDatabase
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [BsonId]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the relation call.
        /// </summary>
        /// <value>
        /// The relation call.
        /// </value>
        public CRelationCall RelationCall { get; set; }
    }
}

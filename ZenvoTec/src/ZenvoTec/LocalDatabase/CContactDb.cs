namespace ZenvoTec.LocalDatabase
{
    using LiteDB;
    using DorsaLix;
    using ZenvoTec.Interfaces;
    using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;

    /// <summary>
    /// CContactDb
    /// </summary>
    /// <seealso cref="ILiteDatabase" />
    public class CContactDb : ILiteDatabase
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
        /// Obtient ou définit le contact en cache
        /// </summary>
        /// <value>
        /// Le contact
        /// </value>
        public CContact Contact { get; set; }
    }
}

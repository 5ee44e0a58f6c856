using LiteDB;

namespace ZenvoTec.LocalDatabase
{
    using DorsaLix;
    using ZenvoTec.Interfaces;
    using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;

    /// <summary>
    /// CUserDb
    /// </summary>
    /// <seealso cref="ILiteDatabase" />
    public class CUserDb : ILiteDatabase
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
        /// Gets or sets the token.
        /// </summary>
        /// <value>
        /// The token.
        /// </value>
        public CToken Token { get; set; }

        /// <summary>
        /// Gets or sets the user profile.
        /// </summary>
        /// <value>
        /// The user profile.
        /// </value>
        public CUserProfile UserProfile { get; set; }

        /// <summary>
        /// Gets or sets the servername.
        /// </summary>
        /// <value>
        /// The servername.
        /// </value>
        public string Servername { get; set; }
    }
}

namespace ZenvoTec.LocalDatabase
{
    using LiteDB;
    using DorsaLix;
    using ZenvoTec.Interfaces;
    using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;

    /// <summary>
    /// CContactsListDb describing a CContactsListDb
    /// </summary>
    /// <seealso cref="ZenvoTec.Interfaces.ILiteDatabase" />
    public class CContactsListDb: ILiteDatabase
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
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get { return ContactsList.Name; } set { } }

        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>
        /// The contact.
        /// </value>
        public CContactsList ContactsList { get; set; }
    }
}

using LiteDB;
using ZenvoTec.Interfaces;
using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;

namespace ZenvoTec.LocalDatabase
{
    /// <summary>
    ///     Class describing a CChatFilterDb
    /// </summary>
    /// <seealso cref="ZenvoTec.Interfaces.ILiteDatabase" />
    public class CChatFilterDb : ILiteDatabase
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
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        public string GroupGuid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [message filter].
        /// </summary>
        /// <value>
        /// <c>true</c> if [message filter]; otherwise, <c>false</c>.
        /// </value>
        public bool MessageFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [call filter].
        /// </summary>
        /// <value>
        /// <c>true</c> if [call filter]; otherwise, <c>false</c>.
        /// </value>
        public bool CallFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [voice mail filter].
        /// </summary>
        /// <value>
        /// <c>true</c> if [voice mail filter]; otherwise, <c>false</c>.
        /// </value>
        public bool VoiceMailFilter { get; set; }
    }
}

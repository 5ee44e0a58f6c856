using LiteDB;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Put this interface on the LiteDb Object.
    /// </summary>
    public interface ILiteDatabase
    {
        /// <summary>
        /// The Id of the object
        /// </summary>
        int Id { get; set; }
    }
}

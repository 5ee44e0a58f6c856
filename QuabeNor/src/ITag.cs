/*
 * Internal contract for a tag with a text value and a read-only flag.
 */
namespace QuabeNor
{
    interface ITag
    {
        string Value { get; set; }
        bool ReadOnly { get; set; }
    }
}

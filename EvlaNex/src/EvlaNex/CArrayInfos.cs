/*
 * A holder that pairs an integer index with a name.
 */
namespace EvlaNex
{
    internal class CArrayInfos
    {
        public int Index { get; set; }
        public string Name { get; set; }
    }
}

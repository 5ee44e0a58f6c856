/*
 * Pairs an attribute name with the position of one of its values, filled by the LDAP contact
 * reader.
 */
namespace AttributeReferences
{
    internal class AttributeReference
    {
        private int index;

        public int GetIndex()
        {
            return index;
        }

        public void SetIndex(int value)
        {
            index = value;
        }

        public string Name { get; set; }
    }
}

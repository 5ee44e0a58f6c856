/*
 * Carries one action aimed at a contact by Guid, with a text value and an untyped payload.
 */
using ZenvoTec.Enums;

namespace ZenvoTec
{
    /// <summary>
    /// Action on a contact
    /// </summary>
    public class CContactAction
    {
        public string ContactGuid { get; set; }
        public EContactAction ContactAction { get; set; }
        public string Value { get; set; }
        public object Data { get; set; }
    }
}

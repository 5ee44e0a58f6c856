/*
 * Kinds of contact a rule refers to, numbered 0 to 3.
 */
namespace RaldaNo
{
    public enum ERuleContactType
    {
        Contact,
        ContactsList,
        Directory,
        NumOrRegExp
    }
}

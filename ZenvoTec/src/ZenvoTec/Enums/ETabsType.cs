/*
 * Tab kinds held in ITabsDisplay.Type, numbered 0 to 5 in declaration order.
 */
namespace ZenvoTec.Enums
{
    public enum ETabsType
    {
        SEARCH,
        RELATION_CALLS,
        DIRECTORY,
        CONTACTS_LIST,
        NEW_LIST,
        SELECTION_CONTACTS,
    }
}

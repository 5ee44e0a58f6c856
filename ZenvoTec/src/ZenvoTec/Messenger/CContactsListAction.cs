/*
 * Carries one contacts-list action; ActionName starts as Update unless it is set otherwise.
 */
using ZenvoTec.Enums;

namespace ZenvoTec.Messenger
{
    public class CContactsListAction
    {
        public EContactsListAction ActionName { get; set; } = EContactsListAction.Update;
        public bool Update { get; set; }
        public string ObjectGuid { get; set; }
    }
}

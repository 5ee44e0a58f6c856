/*
 * One tab, with id, caption, ETabsType kind and selection state.
 */
using ZenvoTec.Enums;

namespace ZenvoTec.Interfaces
{
    public interface ITabsDisplay
    {
        string Id { get; set; }

        string NameTab { get; set; }

        ETabsType Type { get; set; }

        bool IsSelected { get; set; }
    }
}

/*
 * Inert IMenuItem entry: it is never selected or enabled, silently drops writes to IsSelected,
 * Text, Parameter and Deletable, and keeps only IsVisible, starting true.
 */
using GalaSoft.MvvmLight;

using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CMenuDivide  : IMenuItem
    {
        public bool IsSelected
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public bool IsEnabled => false;

        public bool IsVisible { get; set; } = true;

        public string Text { get => null; set { } }
        public object Parameter { get => null; set { } }
        public bool Deletable { get => false; set { } }
    }
}

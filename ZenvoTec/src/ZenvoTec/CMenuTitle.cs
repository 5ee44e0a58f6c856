/*
 * IMenuItem whose only notifying value is Text; it is never selected or enabled, drops writes to
 * IsSelected, Parameter and Deletable, and keeps a plain IsVisible starting true.
 */
using GalaSoft.MvvmLight;

using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CMenuTitle : ObservableObject, IMenuItem
    {
        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                RaisePropertyChanged(nameof(Text));

            }
        }

        public bool IsSelected
        {
            get
            {
                return false;    
            }

            // Empty setter lets bindings write IsSelected without effect.
            set
            {
               
            }
        }

        public bool IsEnabled => false;

        public bool IsVisible { get; set; } = true;

        public object Parameter { get => null; set { } }
        public bool Deletable { get => false; set { } }
    }
}

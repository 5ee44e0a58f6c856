/*
 * Bindable tab model: each setter stores the value and raises a change notification under the
 * property's name, even when the value is unchanged, so bound views refresh.
 */
using GalaSoft.MvvmLight;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CSeldarexViewTab : ViewModelBase, ITabsDisplay, ITwsDisplay
    {
        string _id;
        string _name;
        bool _isSelected;
        bool _isFold;

        /// <summary>
        /// New tabs start as contact-list tabs until Type is set.
        /// </summary>
        ETabsType _type = ETabsType.CONTACTS_LIST;

        public CSeldarexViewTab()
        {}

        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged("Id");
            }
        }

        public string NameTab
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("NameTab");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public ETabsType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// Read-only with no initializer, and the constructor doesn't assign it, so it reads null
        /// on every instance.
        /// </summary>
        public string Guid { get; }

        public bool IsFold
        {
            get { return _isFold; }
            set
            {
                _isFold = value;
                RaisePropertyChanged("IsFold");
            }
        }
    }
}

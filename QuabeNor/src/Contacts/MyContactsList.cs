/*
 * Holds the display state of one contact list for its template and routes the list's edit, publish
 * and delete actions to ListsManager, which it reaches through ViewModelLocator. The dependency
 * properties here have no change callbacks, so the control only carries their values for bindings
 * and does not react to them. The publish and edit commands are created on first read and cached
 * per control, while the delete command is the manager's own instance, read anew on each access
 * and so shared by every list control.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using ZenvoTec;
using DaldaLia;

namespace QuabeNor.Contacts
{
    public class MyContactsList : Control
    {
        /// <summary>
        /// Registered without metadata: bool properties default to false, string and reference ones
        /// to null.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(MyContactsList));
        public static readonly DependencyProperty LabelProperty = DependencyProperty.RegisterAttached("Label", typeof(string), typeof(MyContactsList));
        public static readonly DependencyProperty ContactsListProperty = DependencyProperty.RegisterAttached("ContactsList", typeof(CContactsListExt), typeof(MyContactsList));
        public static readonly DependencyProperty OwnerFirstnameProperty = DependencyProperty.RegisterAttached("OwnerFirstname", typeof(string), typeof(MyContactsList));
        public static readonly DependencyProperty OwnerLastnameProperty = DependencyProperty.RegisterAttached("OwnerLastname", typeof(string), typeof(MyContactsList));
        public static readonly DependencyProperty GroupCollabGuidProperty = DependencyProperty.RegisterAttached("GroupCollabGuid", typeof(string), typeof(MyContactsList));
        public static readonly DependencyProperty IsPublicProperty = DependencyProperty.RegisterAttached("IsPublic", typeof(bool), typeof(MyContactsList));
        public static readonly DependencyProperty IsDirectoryProperty = DependencyProperty.RegisterAttached("IsDirectory", typeof(bool), typeof(MyContactsList));
        /// <summary>
        /// Nothing in this class sets the two drag-over flags; they only carry values set from
        /// outside for the template to show.
        /// </summary>
        public static readonly DependencyProperty IsDragOverTopProperty = DependencyProperty.RegisterAttached("IsDragOverTop", typeof(bool), typeof(MyContactsList));
        public static readonly DependencyProperty IsDragOverBottomProperty = DependencyProperty.RegisterAttached("IsDragOverBottom", typeof(bool), typeof(MyContactsList));
        /// <summary>
        /// Typed as RelayCommand, so an assigned value must be of that type or derive from it.
        /// </summary>
        public static readonly DependencyProperty Command_ChangePositionProperty = DependencyProperty.RegisterAttached("Command_ChangePosition", typeof(RelayCommand), typeof(MyContactsList));

        private RelayCommand<CContactsListExt> _commandEditContactsList;
        private RelayCommand _commandSetPublic;
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        public bool IsPublic
        {
            get { return (bool)GetValue(IsPublicProperty); }
            set { SetValue(IsPublicProperty, value); }
        }
        public bool IsDirectory
        {
            get { return (bool)GetValue(IsDirectoryProperty); }
            set { SetValue(IsDirectoryProperty, value); }
        }

        #region Property Label

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        #endregion

        #region Property ContactsList

        public CContactsListExt ContactsList
        {
            get { return (CContactsListExt)GetValue(ContactsListProperty); }
            set { SetValue(ContactsListProperty, value); }
        }

        #endregion

        #region Property OwnerLastname

        public string OwnerLastname
        {
            get { return (string)GetValue(OwnerLastnameProperty); }
            set { SetValue(OwnerLastnameProperty, value); }
        }

        #endregion

        #region Property GroupCollabGuid

        public string GroupCollabGuid
        {
            get { return (string)GetValue(GroupCollabGuidProperty); }
            set { SetValue(GroupCollabGuidProperty, value); }
        }

        #endregion

        #region Property OwnerFirstname

        public string OwnerFirstname
        {
            get { return (string)GetValue(OwnerFirstnameProperty); }
            set { SetValue(OwnerFirstnameProperty, value); }
        }

        #endregion

        #region Property AttachedPropertyDragOverBottom

        public bool IsDragOverBottom
        {
            get { return (bool)GetValue(IsDragOverBottomProperty); }
            set { SetValue(IsDragOverBottomProperty, value); }
        }

        #endregion

        #region Property AttachedPropertyDragOverTop

        public bool IsDragOverTop
        {
            get { return (bool)GetValue(IsDragOverTopProperty); }
            set { SetValue(IsDragOverTopProperty, value); }
        }

        #endregion

        #region Property Command_ChangePosition

        public RelayCommand Command_ChangePosition
        {
            get { return (RelayCommand)GetValue(Command_ChangePositionProperty); }
            set { SetValue(Command_ChangePositionProperty, value); }
        }

        #endregion

        public MyContactsList()
        {
        }

        #region Property CommandSetPublic

        public RelayCommand CommandSetPublic
        {
            get
            {
                // Created on first read and kept; assigning null through the setter makes the next
                // read create a fresh command.
                if (_commandSetPublic == null) { _commandSetPublic = new RelayCommand(onUpdatePublicList); }

                return _commandSetPublic;
            }

            set { _commandSetPublic = value; }
        }

        private void onUpdatePublicList()
        {
            // Passes the bound ContactsList as it is at execution time, which is null if nothing
            // was bound.
            ViewModelLocator.Instance.ContactsManager.ListsManager.ChangeContactsListPublic(ContactsList);
           
        }

        #endregion

        #region Property CommandDeleteContactsList

        public RelayCommand<CContactsListExt> CommandDeleteContactsList
        {
            get
            {
                // No cache or setter: each read returns whatever command ListsManager holds at
                // that moment, and the list to delete arrives as the command parameter.
                return ViewModelLocator.Instance.ContactsManager.ListsManager.CommandDeleteContactsList;
            }
        }

        #endregion

        #region Property CommandEditContactsList

        public RelayCommand<CContactsListExt> CommandEditContactsList
        {
            get
            {
                // Same lazy pattern as CommandSetPublic, except that the list to edit comes from
                // the command parameter rather than from the ContactsList property.
                if (_commandEditContactsList == null) { _commandEditContactsList = new RelayCommand<CContactsListExt>(onEditList); }

                return _commandEditContactsList;
            }

            set { _commandEditContactsList = value; }
        }

        private void onEditList(CContactsListExt obj)
        {
            // Hands the parameter unchanged to SetEditContactsList; a null parameter is passed
            // through as null.
            ViewModelLocator.Instance.ContactsManager.ListsManager.SetEditContactsList(obj);
        }

        #endregion
    }
}

/*
 * Keeps a checkable list of the user's directories for advanced search, and stores the selection
 * in the SelectedDirectoriesAdvancedSearch parameter as GUIDs joined by semicolons. The
 * constructor restores the checks from that parameter. IsAllChecked stands for no directory being
 * checked, and setting it clears every check. CSearch reads SelectedDirectories when it runs an
 * advanced search.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using RaldaNo;
using ZenvoTec;
using ZenvoTec.Extensions;
using DaldaLia.ViewModels.Main;

namespace DaldaLia.ViewModels.Main
{
    public class CSearchAdvancedDirectory : ViewModelBase
    {
        private string _guid;
        private string _name;
        private bool _checked;
        private EDirectoryServerType _serverType;
        private EDirectoryType _type;

        public string Name { get { return _name; } set { _name = value; RaisePropertyChanged(() => Name); } }
        public bool Checked { get { return _checked; } set { _checked = value; RaisePropertyChanged(() => Checked); } }
        public string Guid { get { return _guid; } set { _guid = value; RaisePropertyChanged(() => Guid); } }
        public EDirectoryServerType ServerType { get { return _serverType; } set { _serverType = value; RaisePropertyChanged(() => ServerType); } }
        public EDirectoryType Type { get { return _type; } set {_type = value; RaisePropertyChanged(() => Type); } }

        /// <summary>
        /// Sets the field without raising PropertyChanged. This lets the constructor restore saved
        /// checks without the notification that the Checked setter raises.
        /// </summary>
        public void IsChecked(bool isChecked)
        {
            _checked = isChecked;
        }
    }
    public class CSearchAdvanced : ViewModelBase
    {
        private ItemsChangeObservableCollection<CSearchAdvancedDirectory> _advancedDirectories;
        public ItemsChangeObservableCollection<CSearchAdvancedDirectory> AdvancedDirectories { get { return _advancedDirectories; } set { _advancedDirectories = value; RaisePropertyChanged(() => AdvancedDirectories); } }
        /// <summary>
        /// Rebuilt from the current checks on every read, so it is empty when nothing is checked.
        /// </summary>
        public ObservableCollection<string> SelectedDirectories { get { return AdvancedDirectories.Where(u => u.Checked).Select(u => u.Guid).ToObservableCollection(); } }
        private bool _isAllChecked = true;
        /// <summary>
        /// Either assignment ends with every directory unchecked. True unchecks them directly,
        /// while false is turned back into true by checkedAll.
        /// </summary>
        public bool IsAllChecked { get { return _isAllChecked; } set { _isAllChecked = value; checkedAll(); RaisePropertyChanged(() => IsAllChecked); } }

        #region Constructeur
        public CSearchAdvanced()
        {
            //Tous les annuaires sont chargés dans les checkbox
            AdvancedDirectories = new ItemsChangeObservableCollection<CSearchAdvancedDirectory>();
            // Directories are listed by name. The handler is attached only after this fill, so the
            // fill neither runs it nor rewrites the parameter.
            AdvancedDirectories.AddRange(ViewModelLocator.Instance.Main.MyUser.Directories.OrderBy(u => u.Name).Select(u => new CSearchAdvancedDirectory() { Guid = u.Guid, Name = u.Name, ServerType = u.ServerType, Type = u.Type }));
            AdvancedDirectories.CollectionChanged += advancedDirectories_CollectionChanged;
            //Directories seléctionnés stockés dans le paramètres, coche ces directories
            if (ViewModelLocator.Parameters.SelectedDirectoriesAdvancedSearch.TypedValue != null)
            {
                // Empty entries are skipped: "g1;;g3" yields g1 and g3. GUIDs without a matching
                // directory are ignored.
                string[] directories = ViewModelLocator.Parameters.SelectedDirectoriesAdvancedSearch.TypedValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < directories.Length; i++)
                {
                    string guid = directories[i];
                    CSearchAdvancedDirectory dir = AdvancedDirectories.FirstOrDefault(u => u.Guid == guid);
                    if (dir != null)
                    {
                        dir.IsChecked(true);
                    }
                }
            }
            // The field is set directly so that checkedAll does not run, because it would uncheck
            // the directories just restored.
            if (AdvancedDirectories.Any(u => u.Checked))
            {
                _isAllChecked = false;
                RaisePropertyChanged(() => IsAllChecked);
            }
        }
        #endregion
        #region OnEvent
        /// <summary>
        /// Recomputes IsAllChecked from the current checks, then saves the selection.
        /// </summary>
        private void advancedDirectories_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (AdvancedDirectories.Any(u => u.Checked))
            {
                _isAllChecked = false;
            }
            else
            {
                _isAllChecked = true;
            }
            RaisePropertyChanged(() => IsAllChecked);
            // stocke les directories cochés dans le paramètre.
            setParameter();
        }
        #endregion
        #region PrivateMethod
        private void checkedAll()
        {
            if (_isAllChecked)
            {//Si on coche "tous les annuaires" on décoche tous les autres.
                // Setting IsAllChecked to false re-enters through the setter with true, which
                // lands here. Either branch ends with all directories unchecked and an empty
                // parameter.
                AdvancedDirectories.Where(u => u.Checked).ForEach(u => u.Checked = false);
            }
            else
            {
                IsAllChecked = true;
            }
            setParameter();
        }

        private void setParameter()
        {
            // With nothing checked this stores an empty string, which the constructor reads back
            // as no selection.
            ViewModelLocator.Parameters.SelectedDirectoriesAdvancedSearch.TypedValue = string.Join(";", AdvancedDirectories.Where(u => u.Checked).Select(u => u.Guid));
        }
        #endregion
    }
}

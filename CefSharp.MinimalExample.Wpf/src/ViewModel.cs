/*
 * View model that keeps a list of server names, the current server name and the UI language, and
 * persists them to a text file under the user's roaming application data. The constructor calls
 * Load, which reads that file line by line. Lines starting with "lang:" set Language, every other
 * line is added to ListOfServername, and the first line becomes Servername. Save rewrites the file
 * with the current server first, then the remaining servers, then the language line. The commands
 * and the Language and SelectedServername setters call Save after each change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;

namespace CefSharp.MinimalExample.Wpf
{
    [Serializable]
    public class ViewModel : ViewModelBase
    {
        string _servername = "localhost";
        public List<string> LstLangues
        {
            // A new list is built on every read, holding the two names the Language setter
            // recognises.
            get => new List<string>() { "Francais", "English" };
        }

        private string _language;
        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                // The first assignment, made by Load, only stores the value, so reading the file
                // does not write it back; later assignments save.
                if (_language != null)
                {
                    _language = value;
                    Save();
                }
                else _language = value;
                // Any other name keeps the current culture.
                switch(value)
                {
                    case "Francais":
                        TranslationSource.Instance.CurrentCulture = new CultureInfo("fr-FR");
                        break;
                    case "English":
                        TranslationSource.Instance.CurrentCulture = new CultureInfo("en-US"); 
                        break;
                }
            }
        }


        public string Servername
        {
            get
            {
                return _servername;
            }
            set
            {
                _servername = value;
            }
        }
        /// <summary>
        /// Shares _servername with Servername; the null property name raises change notification
        /// for every property.
        /// </summary>
        public string SelectedServername
        {
            get
            {
                return _servername;
            }
            set
            {
                _servername = value;
                RaisePropertyChanged("Servername");
                RaisePropertyChanged(null);
                Save();
            }
        }

        public string Trad(string text)
        {
            return Application.Current.FindResource(text).ToString();
        }

        ObservableCollection<String> _listOfServername;

        DelegateCommand _command_ValidServername;

        [IgnoreDataMember]
        public DelegateCommand Command_ValidServername
        {
            get
            {
                if (_command_ValidServername == null)
                    _command_ValidServername = new DelegateCommand(onValidServername);

                return _command_ValidServername;
            }
        }        
        
        DelegateCommand _command_DeleteServername;

        [IgnoreDataMember]
        public DelegateCommand Command_DeleteServername
        {
            get
            {
                if (_command_DeleteServername == null)
                    _command_DeleteServername = new DelegateCommand(onDeleteServername);

                return _command_DeleteServername;
            }
        }

        DelegateCommand _command_LanguageChange;

        [IgnoreDataMember]
        public DelegateCommand Command_LanguageChange
        {
            get
            {
                if (_command_LanguageChange == null)
                    _command_LanguageChange = new DelegateCommand(onLanguageChange);

                return _command_LanguageChange;
            }
        }
        private void onLanguageChange()
        {
            Save();
        }

        public ObservableCollection<string> ListOfServername
        {
            get
            {
                if (_listOfServername == null)
                    _listOfServername = new ObservableCollection<string>();
                return _listOfServername;
            }
            set
            {
                _listOfServername = value;
                RaisePropertyChanged(null);
            }
        }

        public ViewModel()
        {
            Load();
        }

        /// <summary>
        /// Stores the name lowercased at the top of the list unless it is already present, so
        /// "Server1" and "server1" become one entry.
        /// </summary>
        private void onValidServername()
        {
            RaisePropertyChanged("Servername");
            RaisePropertyChanged("SelectedServername");
            if (!ListOfServername.Contains(Servername.ToLower()))
            {
                ListOfServername.Insert(0, Servername.ToLower());
            }
            Save();
        }

        private void onDeleteServername(string DeleteServername)
        {
            RaisePropertyChanged("Servername");
            RaisePropertyChanged("SelectedServername");
            if (ListOfServername.Contains(DeleteServername.ToLower()))
            {
                ListOfServername.Remove(DeleteServername.ToLower());
            }
            // If the removed name was the current server, the first remaining name takes its
            // place, or "localhost" when the list is empty.
            if (Servername != null && Servername.ToLower() == DeleteServername.ToLower())
            {
                _servername = ListOfServername.FirstOrDefault() ?? "localhost";
                RaisePropertyChanged("Servername");
                RaisePropertyChanged("SelectedServername");
            }
            Save();
        }

        private string getPath()
        {
            // The folder is created on demand, so Save and Load can both call this before the file
            // exists.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telvirex", "admin");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }
        private string getFilename()
        {
            return Path.Combine(getPath(), "tws_admin.cfg");
        }

        public void Save()
        {
            using (StreamWriter file = File.CreateText(getFilename()))
            {
                // Drops entries that exactly match Servername, since it is written first; this
                // comparison is case-sensitive while the written lines are lowercased.
                string[] lstSaved = ListOfServername.Where(u => u != Servername).ToArray();
                StringBuilder builder = new StringBuilder();
                file.WriteLine(Servername.ToLower());
                foreach (string item in lstSaved)
                {
                    file.WriteLine(item.ToLower());
                }
                file.WriteLine("lang:"+Language);
            }
        }
        public void Load()
        {
            if (File.Exists(getFilename()))
            {
                // The first line is also added to ListOfServername here, so the current server
                // appears in the list as well.
                string[] lines = File.ReadAllLines(getFilename());
                foreach (string item in lines)
                {
                    if (item.StartsWith("lang:"))
                        Language = item.Replace("lang:","");
                    else
                        ListOfServername.Add(item);
                }
                // Files without a lang line fall back to French.
                if (Language == null) Language = "Francais";
                Servername = lines.FirstOrDefault();
            }
        }
    }
}

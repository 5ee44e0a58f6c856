/*
 * Bindable feed item that tracks a file upload. The file, target group, progress, finishing flag,
 * error flag and error message each raise a change event when set, so a bound view follows the
 * upload as other code updates it.
 */
using System;

namespace ZenvoTec
{
    using DorsaLix;

    public class CMessageUpload : CMessageBase
    {
        private String _errorMessage;
        private Boolean _error;
        private Boolean _finishing;
        private CCollabGroup _group;
        private CFile _file;
        private Int32 _progress;

        public CMessageUpload(CUser user, CDocument document)
            : base(user, document)
        {
        }

        public CFile File
        {
            get => _file;
            set
            {
                // Raises on every assignment, even when the value is unchanged.
                _file = value; 
                RaisePropertyChanged("File");
            }
        }

        /// <summary>
        /// No range is enforced; any Int32 is stored and announced.
        /// </summary>
        public Int32 Progress
        {
            get => _progress;
            set
            {
                _progress = value; 
                RaisePropertyChanged("Progress");
            }
        }

        public CCollabGroup Group
        {
            get => _group;
            set
            {
                _group = value; 
                RaisePropertyChanged("Group");
            }
        }

        public Boolean Finishing
        {
            get => _finishing;
            set
            {
                _finishing = value; 
                RaisePropertyChanged("Finishing");
            }
        }

        /// <summary>
        /// Plain auto-property, so changes to it are not announced to bindings.
        /// </summary>
        public Boolean DeleteFile { get; set; }

        public Boolean Error
        {
            get => _error;
            set
            {
                _error = value; 
                RaisePropertyChanged("Error");
            }
        }

        public String ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value; 
                RaisePropertyChanged("ErrorMessage");
            }
        }
    }
}

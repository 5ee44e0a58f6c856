/*
 * IContactSummary holder in which only SearchValue notifies bindings: its setter stores the value
 * and raises PropertyChanged, even when the value is unchanged. Summary, Data and CommandAction
 * are plain auto-properties.
 */
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CContactSummaryCompany : IContactSummary, INotifyPropertyChanged
    {
        public string Summary { get; set; }

        public object Data { get; set; }

        public ICommand CommandAction { get; set; }

        private string _other;

        public string SearchValue {
            get
            {
                return this._other;
            }
            set
            {
                this._other = value;
                this.RaisePropertyChanged(nameof(SearchValue));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional invoke makes a change with no subscribers a no-op.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

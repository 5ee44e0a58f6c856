namespace Telvirex.TWS.GenericClass {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericNoteEvent : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int NoteNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NoteNumber {
            get {
                return this.NoteNumberField;
            }
            set {
                if ((this.NoteNumberField.Equals(value) != true)) {
                    this.NoteNumberField = value;
                    this.RaisePropertyChanged("NoteNumber");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

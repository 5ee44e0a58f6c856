/*
 * Typed wrapper over a CMiniParameter. Setting TypedValue stores the value, writes its string form
 * into MiniParameter.Value, passes the parameter's name to CParameters.Instance.Raise, and raises
 * TypedValue. MiniParameter must be assigned before TypedValue is set, as the two-argument
 * constructor does.
 */
using System;
using DorsaLix;
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CMiniParameterExt<T> : ViewModelBase, IMiniParameterExt<T>, IMiniParameterExt
    {
        #region Properties

        private T _typedValue;

        public T TypedValue
        {
            get => _typedValue;
            set
            {
                // Equal values are skipped, but a null current value always proceeds, so assigning
                // null twice notifies twice.
                if (_typedValue != null && _typedValue.Equals(value)) { return; }

                _typedValue = value;
                MiniParameter.Value = _typedValue != null ? _typedValue.ToString() : null;

                CParameters.Instance.Raise(MiniParameter.Name);
                RaisePropertyChanged("TypedValue");
            }
        }

        public Boolean IsEditable => MiniParameter.IsEditable;

        public Boolean IsDisplay => MiniParameter.IsDisplay;
        #endregion

        public CMiniParameter MiniParameter { get; set; }
        #region Construcors

        /// <summary>
        /// MiniParameter stays null here, so IsEditable and IsDisplay throw until it is assigned.
        /// </summary>
        public CMiniParameterExt() 
        {
        }

        public CMiniParameterExt(CMiniParameter miniParameter, T val)
        {
            MiniParameter = miniParameter;
            TypedValue = val;
        }
        #endregion
    }
}

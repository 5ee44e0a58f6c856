/*
 * Displays a summary of a contact as a templated WPF control and keeps parts of its template in
 * step with the contact. While the control is loaded, it listens to the contact's PropertyChanged
 * event. A change to either presence property re-reads the Visibility bindings of the template
 * grid's children on the UI thread. The handler is moved between contacts in onContactChanged,
 * added in onLoaded and removed in onUnloaded. Each time Contact changes, CommandCreateContact is
 * coerced again so it follows the owner's CanCreateContact authorization.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using ZenvoTec;
using GalaSoft.MvvmLight.Ioc;
using ZenvoTec.Interfaces;
using GalaSoft.MvvmLight.Command;
using System.ComponentModel;
using TWS_Logger;

namespace QuabeNor.Contacts
{  
    /// <summary>
	/// MyDisplayContactSummary component.
	/// </summary>
	public class MyDisplayContactSummary : Control
    {
        /// <summary>
        /// The change callback moves the PropertyChanged handler from the old contact to the new
        /// one and re-runs the command coercion.
        /// </summary>
        public static readonly DependencyProperty ContactProperty = DependencyProperty.RegisterAttached(
			name: @"Contact",
			propertyType: typeof(CContactExt),
			ownerType: typeof(MyDisplayContactSummary),
			defaultMetadata: new FrameworkPropertyMetadata(defaultValue: null, propertyChangedCallback: onContactChanged));

        public CContactExt Contact
        {
            get => (CContactExt)GetValue(ContactProperty);
            set => SetValue(ContactProperty, value);
        }

        /// <summary>
        /// There is no change callback; the coerce callback runs on every set and whenever
        /// onContactChanged calls CoerceValue.
        /// </summary>
        public static readonly DependencyProperty CommandCreateContactProperty = DependencyProperty.RegisterAttached(
			name: @"CommandCreateContact",
			propertyType: typeof(RelayCommand<string>),
			ownerType: typeof(MyDisplayContactSummary),
			defaultMetadata: new FrameworkPropertyMetadata(defaultValue: null, propertyChangedCallback: null, coerceValueCallback: coerceCommandCreateContact));

        /// <summary>
        /// Defaults to true when no value is set.
        /// </summary>
        public static readonly DependencyProperty CalendarMultiLineProperty = DependencyProperty.RegisterAttached(
			name: @"CalendarMultiLine",
			propertyType: typeof(bool),
			ownerType: typeof(MyDisplayContactSummary),
            new PropertyMetadata(defaultValue: true));
        /// <summary>
		/// Gets/sets the CommandCreateContact property.  
		/// </summary>
		public RelayCommand<string> CommandCreateContact
        {
            get => (RelayCommand<string>)GetValue(CommandCreateContactProperty);
            // The value is coerced: the command is kept only if the contact's owner may create
            // contacts, and is null while Contact or its OwnerUser is unset.
            set => SetValue(CommandCreateContactProperty, value);
        }
        public bool CalendarMultiLine
        {
            get => (bool)GetValue(CalendarMultiLineProperty);
            set => SetValue(CalendarMultiLineProperty, value);
		}

        /// <summary>
        /// Template grid whose children get their Visibility bindings refreshed; it is null before
        /// the template is applied and after unload, and onContactPropertyChanged then does
        /// nothing.
        /// </summary>
        Grid PART_layoutRoot;

        #region Constructor and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MyDisplayContactSummary"/> class.
        /// </summary>
        public MyDisplayContactSummary()
        {
            Loaded += onLoaded;
            Unloaded += onUnloaded;
        }

		~MyDisplayContactSummary()
		{  
		}

		#endregion

		#region event handlers

		/// <summary>
		/// Removing the handler stops the contact from holding a reference to this control through
		/// its event after unload.
		/// </summary>
		private void onUnloaded( object sender, RoutedEventArgs e )
		{
            if (Contact != null)
            {
                Contact.PropertyChanged -= onContactPropertyChanged;
            }
            // Contact and its binding are kept, so onLoaded subscribes again when reloaded.
            PART_layoutRoot = null;
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            // The part is dropped on unload and found again here when the control is reloaded.
            PART_layoutRoot = GetTemplateChild(@"PART_layoutRoot") as Grid;
            if (Contact != null)
            {
                // A Contact assigned while loaded gets the handler in onContactChanged.
                Contact.PropertyChanged += onContactPropertyChanged;
            }
        }

        void onContactPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            try
            {
                if (PART_layoutRoot != null)
                { 
                    // Changes to any other property are ignored.
                    if (e.PropertyName == nameof(Contact.PresenceTWS) || e.PropertyName == nameof(Contact.PresenceCALENDAR))
                    {
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            // Checked again because the action may run later, after onUnloaded has
                            // cleared the part.
                            if (PART_layoutRoot != null)
                            {
                                foreach (FrameworkElement element in PART_layoutRoot.Children) 
                                {
                                    var visibility = element.GetBindingExpression(VisibilityProperty);
                                    // UpdateTarget makes each child read its Visibility source
                                    // again, so elements bound to presence values show or hide
                                    // without their own change notification.
                                    visibility?.UpdateTarget();
                                }
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the dispatcher lookup or scheduling are logged here and go no
                // further.
                CLogger.Error(ex);
            }
        }

        #endregion
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // A missing part gives null, while an element of another type throws
            // InvalidCastException here, unlike the as-cast in onLoaded.
            PART_layoutRoot = (Grid)GetTemplateChild(@"PART_layoutRoot");
        }

        private static void onContactChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MyDisplayContactSummary;
            if (control == null)
            {
                return;
            }
            if (e.OldValue is CContactExt oldContact)
            {
                oldContact.PropertyChanged -= control.onContactPropertyChanged;
            }
            // A contact set before loading is not subscribed here; onLoaded does it.
            if (e.NewValue is CContactExt newContact && control.IsLoaded)
            {
                newContact.PropertyChanged += control.onContactPropertyChanged;
            }
            // WPF keeps the uncoerced base value, so a command nulled earlier comes back. For
            // example, with Contact null the effective command is null; setting a contact whose
            // owner has CanCreateContact true re-runs coercion and returns the stored command.
            d.CoerceValue(CommandCreateContactProperty);
        }

        private static object coerceCommandCreateContact(DependencyObject d, object baseValue)
        {
            var control = d as MyDisplayContactSummary;
            if (control == null)
            {
                // For any object other than this control, the value passes through unchanged.
                return baseValue;
            }
            // Contact or OwnerUser being null yields null before isAuthorizedValue is reached, so
            // that method can dereference OwnerUser directly.
            return control.Contact?.OwnerUser == null
                ? null : control.isAuthorizedValue((RelayCommand<string>)baseValue);
        }

        private object isAuthorizedValue(RelayCommand<string> value)
        {
            return Contact.OwnerUser.Authorizations.CanCreateContact
                ? value : (RelayCommand<string>)null;
        }
    }
}

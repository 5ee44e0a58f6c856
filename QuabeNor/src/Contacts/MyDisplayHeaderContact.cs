/*
 * A WPF control that shows a contact's header: picture, display-name link, summary, top and bottom
 * slots, and a details area that either hosts an inline MyDisplayInfocard or hands off to an
 * external CInfocard. A Contact change goes through onContactUpdate, which moves the
 * PropertyChanged subscription and resets the details. OnApplyTemplate captures the template parts
 * and fills the presenters. openDetails and updateDisplay then pick the card to show and set
 * picture size, summary visibility, top margin and toggle visibility. Messenger subscriptions are
 * taken in the constructor, dropped on Unloaded, taken again on Loaded and released in Dispose,
 * while a static last-opened id lets a reloaded grouped instance reopen its details.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuabeNor.Contacts.Infocard;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace QuabeNor.Contacts
{
    public class MyDisplayHeaderContact : Control, IDisposable
    {

		#region static dependancy

		/// <summary>
		/// Change callback for Contact, and the entry point for every contact swap. The old
		/// contact's handler is always removed. The new one is hooked only when the control is
		/// already loaded, because myDisplayHeaderContact_Loaded hooks Contact itself when it runs,
		/// and hooking in both places would attach the handler twice.
		/// </summary>
		private static void onContactUpdate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MyDisplayHeaderContact myDisplayHeaderContact = d as MyDisplayHeaderContact;
			if (myDisplayHeaderContact != null)
			{
                CContactExt oldContact = e.OldValue as CContactExt;
                if (oldContact != null)
                {
                    oldContact.PropertyChanged -= myDisplayHeaderContact.onContactPropertyChanged;
                }
                CContactExt newContact = e.NewValue as CContactExt;
                if (newContact != null && myDisplayHeaderContact.IsLoaded)
                {
                    newContact.PropertyChanged += myDisplayHeaderContact.onContactPropertyChanged;
                }

                // Only the default summary built in OnApplyTemplate is re-pointed at the new
                // contact. A summary supplied through ContentSummary is left untouched.
                MyDisplayContactSummary defaultSummary = myDisplayHeaderContact._contentPresenterSummary?.Content as MyDisplayContactSummary;
                if (defaultSummary != null && myDisplayHeaderContact.ContentSummary == null)
                {
                    defaultSummary.Contact = myDisplayHeaderContact.Contact;
                }

                // A null contact collapses the whole control. Otherwise the control is shown, the
                // old inline card is discarded and details are closed before openDetails
                // recomputes the layout. With OpenAlerterIncomingCall set, openDetails turns
                // OpenDetails back on straight away.
                myDisplayHeaderContact.Visibility = Visibility.Visible;

                if (myDisplayHeaderContact.Contact == null)
                {
                    myDisplayHeaderContact.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if(myDisplayHeaderContact._contentPresenterInfocard != null)
                    {
                        // Emptying the presenter lets displayInternalInfocard's Content == null
                        // check pass, so the next open builds a card for the new contact instead
                        // of keeping the old one.
                        myDisplayHeaderContact._contentPresenterInfocard.Content = null;
                    }
                    myDisplayHeaderContact.OpenDetails = false;
                    myDisplayHeaderContact.openDetails();


                }
                
			}
		}

		/// <summary>
		/// Setting this through the wrapper runs onContactUpdate, which drives every refresh that
		/// follows a contact change.
		/// </summary>
		public static readonly DependencyProperty ContactProperty = DependencyProperty.RegisterAttached("Contact", typeof(CContactExt), typeof(MyDisplayHeaderContact), new PropertyMetadata(default(CContactExt), onContactUpdate));
		public CContactExt Contact
		{
			get { return (CContactExt)GetValue(ContactProperty); }
			set { SetValue(ContactProperty, value); }
		}


        public static readonly DependencyProperty BottomAlwaysDisplayProperty = DependencyProperty.RegisterAttached("BottomAlwaysDisplay", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
		public bool BottomAlwaysDisplay
		{
			get { return (bool)GetValue(BottomAlwaysDisplayProperty); }
			set { SetValue(BottomAlwaysDisplayProperty, value); }
		}


		/// <summary>
		/// Read only in updateDisplay: when true, and details are open or the display is not small,
		/// the top presenter gets a right margin of -18 instead of 0.
		/// </summary>
		public static readonly DependencyProperty TopAlwaysDisplayProperty = DependencyProperty.RegisterAttached("TopAlwaysDisplay", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
		public bool TopAlwaysDisplay
		{
			get { return (bool)GetValue(TopAlwaysDisplayProperty); }
			set { SetValue(TopAlwaysDisplayProperty, value); }
		}


		public static readonly DependencyProperty CanSelectedProperty = DependencyProperty.RegisterAttached("CanSelected", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
        public bool CanSelected
        {
            get { return (bool)GetValue(CanSelectedProperty); }
            set { SetValue(CanSelectedProperty, value); }
        }


        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }


        public static readonly DependencyProperty CanClickToCallProperty = DependencyProperty.RegisterAttached("CanClickToCall", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(true));
		public bool CanClickToCall
		{
			get { return (bool)GetValue(CanClickToCallProperty); }
			set { SetValue(CanClickToCallProperty, value); }
		}


		/// <summary>
		/// When true, updateDisplay keeps the normal picture and the summary even in Minimal mode
		/// and hides the small-display calendar icon. The value is also passed to CInfocard.Init.
		/// </summary>
		public static readonly DependencyProperty ForceNormalDisplayProperty = DependencyProperty.RegisterAttached("ForceNormalDisplay", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
		public bool ForceNormalDisplay
		{
			get { return (bool)GetValue(ForceNormalDisplayProperty); }
			set { SetValue(ForceNormalDisplayProperty, value); }
		}


		/// <summary>
		/// Gates onOpenDetails and openDetails. myDisplayHeaderContact_Loaded forces it to false
		/// for group contacts, and while it is false updateDisplay collapses the toggle button.
		/// </summary>
		public static readonly DependencyProperty CanOpenContactDetailsProperty = DependencyProperty.RegisterAttached("CanOpenContactDetails", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(true));
        public bool CanOpenContactDetails
        {
            get { return (bool)GetValue(CanOpenContactDetailsProperty); }
            set { SetValue(CanOpenContactDetailsProperty, value); }
        }

        

        public static readonly DependencyProperty ShowSupervisionProperty = DependencyProperty.Register("ShowSupervision", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
        public bool ShowSupervision
        {
            get { return (bool)GetValue(ShowSupervisionProperty); }
            set { SetValue(ShowSupervisionProperty, value); }
        }


        /// <summary>
        /// Checked only in OnApplyTemplate. When it is not Visible, PART_ContentTop is given no
        /// content at all, neither ContentTop nor the default MyContactAction.
        /// </summary>
        public static readonly DependencyProperty TopVisibilityProperty = DependencyProperty.RegisterAttached("TopVisibility", typeof(Visibility), typeof(MyDisplayHeaderContact), new PropertyMetadata(Visibility.Visible));
		public Visibility TopVisibility
		{
			get { return (Visibility)GetValue(TopVisibilityProperty); }
			set { SetValue(TopVisibilityProperty, value); }
		}


		/// <summary>
		/// The constructor assigns a RelayCommand that runs onCommandAction.
		/// </summary>
		public static readonly DependencyProperty CommandActionProperty = DependencyProperty.RegisterAttached("CommandAction", typeof(ICommand), typeof(MyDisplayHeaderContact), new FrameworkPropertyMetadata(default(ICommand)));
		public ICommand CommandAction
		{
			get { return (ICommand)GetValue(CommandActionProperty); }
			set { SetValue(CommandActionProperty, value); }
		}

        public static readonly DependencyProperty CommandSelectedProperty = DependencyProperty.RegisterAttached("CommandSelected", typeof(ICommand), typeof(MyDisplayHeaderContact), new FrameworkPropertyMetadata(default(ICommand)));
        public ICommand CommandSelected
        {
            get { return (ICommand)GetValue(CommandSelectedProperty); }
            set { SetValue(CommandSelectedProperty, value); }
        }

        /// <summary>
        /// Whether the inline details are open. It has no change callback, so setting it alone
        /// builds or removes no card; openDetails or updateDisplay must run afterwards.
        /// </summary>
        public static readonly DependencyProperty OpenDetailsProperty = DependencyProperty.RegisterAttached("OpenDetails", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
		public bool OpenDetails
		{
			get { return (bool)GetValue(OpenDetailsProperty); }
			set { SetValue(OpenDetailsProperty, value); }
		}

        /// <summary>
        /// Lets openDetails open details even when CanOpenContactDetails is false, provided
        /// OpenDetails is still false. The value then forces OpenDetails to true and makes the new
        /// card select its "visitcard" item.
        /// </summary>
        public static readonly DependencyProperty OpenAlerterIncomingCallProperty = DependencyProperty.Register("OpenAlerterIncomingCall", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
        public bool OpenAlerterIncomingCall
        {
            get { return (bool)GetValue(OpenAlerterIncomingCallProperty); }
            set { SetValue(OpenAlerterIncomingCallProperty, value); }
        }

        /// <summary>
        /// Nullable override for smallDisplay. When null, the contact's own DisplayMode decides,
        /// and only Minimal counts as small.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.RegisterAttached("DisplayMode", typeof(EDisplayContact?), typeof(MyDisplayHeaderContact), new PropertyMetadata(null));

        public EDisplayContact? DisplayMode
        {
            get { return (EDisplayContact?)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// Any non-null value turns on single-open behaviour and is appended to getId. onSingleOpen
        /// does not compare group values, so every grouped instance with details open closes when
        /// any other instance broadcasts an open.
        /// </summary>
        public static readonly DependencyProperty SingleOpenGroupProperty = DependencyProperty.RegisterAttached("SingleOpenGroup", typeof(string), typeof(MyDisplayHeaderContact), new PropertyMetadata(null));
		public string SingleOpenGroup
		{
			get { return (string)GetValue(SingleOpenGroupProperty); }
			set { SetValue(SingleOpenGroupProperty, value); }
		}

		/// <summary>
		/// One of the three conditions of UseExternalInfocard.
		/// </summary>
		public static readonly DependencyProperty CanExternalInfocardProperty = DependencyProperty.Register("CanExternalInfocard", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(true));
		public bool CanExternalInfocard
		{
			get { return (bool)GetValue(CanExternalInfocardProperty); }
			set { SetValue(CanExternalInfocardProperty, value); }
		}

		public static readonly DependencyProperty AlwaysDisplayFoldUpProperty = DependencyProperty.Register("AlwaysDisplayFoldUp", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(false));
		public bool AlwaysDisplayFoldUp
		{
			get { return (bool)GetValue(AlwaysDisplayFoldUpProperty); }
			set { SetValue(AlwaysDisplayFoldUpProperty, value); }
		}

        /// <summary>
        /// Set to false whenever the external infocard is in use, and back to true by
        /// onEnabledInfocard otherwise.
        /// </summary>
        public static readonly DependencyProperty CanFoldUpDetailProperty = DependencyProperty.Register("CanFoldUpDetail", typeof(bool), typeof(MyDisplayHeaderContact), new PropertyMetadata(true));
        public bool CanFoldUpDetail
        {
            get { return (bool)GetValue(CanFoldUpDetailProperty); }
            set { SetValue(CanFoldUpDetailProperty, value); }
        }




        #endregion

        /// <summary>
        /// True only when a contact is set, its owner user's EnabledInfocard preference is on, and
        /// CanExternalInfocard allows it. It is recomputed on every read, so a preference change is
        /// seen at the next call; onEnabledInfocard triggers that call.
        /// </summary>
        public bool UseExternalInfocard
        {
            get { return this.Contact != null && this.Contact.OwnerUser.Parameters.EnabledInfocard.TypedValue && CanExternalInfocard; }
        }


        #region Content depencancy

        /// <summary>
        /// The setter detaches the element from this control's visual and logical children before
        /// storing it. The element is put into PART_ContentTop only in OnApplyTemplate, so a value
        /// set after the template is applied does not reach the presenter.
        /// </summary>
        public UIElement ContentTop
        {
            get { return _contentTop; }
            set
            {
                this.RemoveVisualChild(value);
                this.RemoveLogicalChild(value);
                _contentTop = value;
            }
        }

        /// <summary>
        /// Same as ContentTop. The stored element is copied into PART_ContentBottom only when the
        /// template is applied.
        /// </summary>
        public UIElement ContentBottom
        {
            get { return _contentBottom; }
            set
            {
                this.RemoveVisualChild(value);
                this.RemoveLogicalChild(value);
                _contentBottom = value;
            }
        }

        /// <summary>
        /// When this stays null, OnApplyTemplate creates a MyDisplayContactSummary, and
        /// onContactUpdate keeps that default summary's Contact current.
        /// </summary>
        public UIElement ContentSummary
        {
            get { return _contentSummary; }
            set
            {
                this.RemoveVisualChild(value);
                this.RemoveLogicalChild(value);
                _contentSummary = value;
            }
        }

        #endregion


        #region DependencyProperty

        /// <summary>
        /// The RelayCommand is built with keepTargetAlive false. Subscribing here and setting
        /// _messengerReceived stops the first Loaded event from subscribing a second time.
        /// </summary>
        public MyDisplayHeaderContact()
        {
            CommandAction = new RelayCommand<object>(onCommandAction, false);
            
            
            
            // These subscriptions are removed on Unloaded and restored on Loaded.
            CMessengerManager.PREFERENCECHANGED.Receive(this, "EnabledInfocard", onEnabledInfocard);
            CMessengerManager.CONTACTS_OPEN_SINGLE_INFOCARD.Receive(this, onSingleOpen);
            _messengerReceived = true;
                


            this.Loaded += myDisplayHeaderContact_Loaded;
            this.Unloaded += MyDisplayHeaderContact_Unloaded;

            // Counts live instances across the process. It is decremented only by the finalizer,
            // not by Dispose.
            countInstance++;
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object and undoes the constructor's
        /// increment of countInstance.
        /// </summary>
        ~MyDisplayHeaderContact()
        {
            countInstance--;
        }
        

        /// <summary>
        /// Captures the named template parts, each of which is left null if absent; later methods
        /// check for null before use. The presenters are then filled and the details layout is
        /// computed through openDetails. Any exception is logged, so one bad part does not stop the
        /// control from loading.
        /// </summary>
        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();
                _displayPicture = this.GetTemplateChild("DisplayPicture") as MyDisplayPicture;
                _contentPresenterTop = this.GetTemplateChild("PART_ContentTop") as ContentPresenter;
                // When TopVisibility is Visible, a MyContactAction is the default top content if
                // none was supplied.
                if (_contentPresenterTop != null)
                {
                    if (this.TopVisibility == Visibility.Visible)
                    {
                        _contentPresenterTop.Content = ContentTop ?? new MyContactAction();
                    }
                }

                _contentPresenterBottom = this.GetTemplateChild("PART_ContentBottom") as ContentPresenter;
                if (_contentPresenterBottom != null)
                {
                    _contentPresenterBottom.Content = ContentBottom;
                }

                _contentPresenterInfocard = this.GetTemplateChild("PART_ContentInfocard") as ContentPresenter;

                _contentPresenterSummary = this.GetTemplateChild("PART_ContentSummary") as ContentPresenter;
                if (_contentPresenterSummary != null)
                {
                    // The default summary takes the Contact current at template time. Later
                    // Contact changes are passed to it in onContactUpdate.
                    _contentPresenterSummary.Content = ContentSummary ?? new MyDisplayContactSummary() { Contact = Contact };
                }

                _hyperlinkDisplayName = this.GetTemplateChild("displayName") as MyHyperlinkButton;
                if(_hyperlinkDisplayName != null)
                {
                    _hyperlinkDisplayName.ToolTipOpening += onToolTipOpening;
                }

                _myToggleButton = this.GetTemplateChild("TGLBTN_OpenDetails") as MyToggleButton;
                if (_myToggleButton != null)
                {
                    _myToggleButton.Click += myToggleButton_Click;

                    // With the external card in use, the inline details start closed. If details
                    // are not allowed either, the toggle is hidden.
                    if (this.UseExternalInfocard)
                    {
                        this.OpenDetails = false;
                        this.CanFoldUpDetail = false;

                        if (!this.CanOpenContactDetails)
                        {
                            _myToggleButton.Visibility = Visibility.Collapsed;
                        }
                    }
                }

                // This has an effect only when PART_ContentInfocard exists. Otherwise openDetails
                // does nothing and the first layout comes from the Loaded handler.
                openDetails();


                // A default number that is present but fails IsValidPhoneNumber disables the name
                // link, which blocks clicking an unusable number. A blank or missing number leaves
                // the link enabled.
                if(Contact != null && Contact.CurrentDefaultNumber != null && !string.IsNullOrWhiteSpace(Contact.CurrentDefaultNumber.Value) && !Contact.CurrentDefaultNumber.Value.IsValidPhoneNumber())
                {
                    _hyperlinkDisplayName.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            
        }

        

        #endregion



        #region Event


        /// <summary>
        /// Re-subscribes to the messengers if Unloaded dropped them, and hooks the contact's
        /// PropertyChanged that onContactUpdate skipped while the control was unloaded. It then
        /// lays out either through openDetails or, when details are not allowed, through
        /// updateDisplay alone.
        /// </summary>
        private void myDisplayHeaderContact_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_messengerReceived)
            {
                CMessengerManager.PREFERENCECHANGED.Receive(this, "EnabledInfocard", onEnabledInfocard);
                CMessengerManager.CONTACTS_OPEN_SINGLE_INFOCARD.Receive(this, onSingleOpen);
                _messengerReceived = true;
            }

            if(Contact != null)
            {
                Contact.PropertyChanged += onContactPropertyChanged;
                // The static id survives unload, so a reloaded instance that was the last one
                // opened reopens its details. Example: a DataContext with Guid "a1" and
                // SingleOpenGroup "Fav" gives "a1Fav", which matches if that instance was the last
                // opened.
                if (__lastDetailsOpened__ == getId())
                {
                    OpenDetails = true;
                }

                // Group contacts can never open inline details. This also disables the mouse
                // toggle, which checks IsGroup as well.
                if (Contact.Contact.IsGroup)
                {
                    CanOpenContactDetails = false;
                }
            }

            if (CanOpenContactDetails)
            {
                openDetails();
            }
            else
            {
                updateDisplay();
            }

            
        }

        /// <summary>
        /// Releases the messenger subscriptions and the contact handler so an unloaded control
        /// receives nothing. Clearing _messengerReceived makes the next Loaded subscribe again.
        /// </summary>
        private void MyDisplayHeaderContact_Unloaded(object sender, RoutedEventArgs e)
        {
            CMessengerManager.PREFERENCECHANGED.Unreceive(this, "EnabledInfocard", onEnabledInfocard);
            CMessengerManager.CONTACTS_OPEN_SINGLE_INFOCARD.Unreceive(this, onSingleOpen);
            _messengerReceived = false;

            if (this.Contact != null)
            {
                this.Contact.PropertyChanged -= this.onContactPropertyChanged;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Marks that the press began on this control. OnMouseLeftButtonUp acts only when this
            // flag is set, and onOpenDetails clears it in its finally block.
            _protectedMouseClickToOpen = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
            if (!_protectedMouseClickToOpen)
            {
                return;
            }
			base.OnMouseLeftButtonUp(e);
			var point = e.GetPosition(this);
			// Clicks inside the inline card must not toggle it, so its height is taken off the
			// clickable area. Example: with ActualHeight 220 and a card of 150, only releases at Y
			// ≤ 70 toggle the details.
			double actualHeight = this.ActualHeight - (_contentPresenterInfocard == null ? 0 : _contentPresenterInfocard.ActualHeight);

			if (point.Y <= actualHeight && !UseExternalInfocard)
			{
				if (Contact != null && !Contact.Contact.IsGroup)
					onOpenDetails(!OpenDetails);
			}
		}


		/// <summary>
		/// The default null argument lets the method be called without a message. It re-derives the
		/// fold-up state from UseExternalInfocard, closing inline details when the external card
		/// takes over, then refreshes the layout.
		/// </summary>
		private void onEnabledInfocard(NotificationMessage<CMiniParameter> obj = null)
        {
            if (this.UseExternalInfocard)
            {
                this.OpenDetails = false;
                this.CanFoldUpDetail = false;
            }
            else
            {
                this.CanFoldUpDetail = true;
            }

            updateDisplay();
        }

        private void onSingleOpen(NotificationMessage<string> obj)
        {
            // __id__ is unique per instance, so the sender ignores its own broadcast. Only a
            // grouped receiver with open details closes, then re-applies the layout.
            if (Contact != null && obj.Content != __id__ && OpenDetails && SingleOpenGroup != null)
            {
                this.OpenDetails = false;
                openDetails();
            }
        }

        private void onContactPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only names in _checkPropertiesChanged trigger a refresh. The refresh is routed
            // through the IDispatcherHelper's CheckBeginInvokeOnUi rather than run directly in the
            // handler.
            if (_checkPropertiesChanged.Contains(e.PropertyName))
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                {
                    updateDisplay();
                });
            }
        }

        /// <summary>
        /// Creates the external CInfocard once and keeps it for the life of the control. Init
        /// receives this control's visual parent, the contact, the DataContext as ITwsDisplay, the
        /// small-display state and ForceNormalDisplay.
        /// </summary>
        private void infocard(bool useInfocard, bool displayHeader)
        {
            try
            {
                if (_infocard == null)
                {
                    _infocard = new CInfocard();
                }
                // The external card is initialised only while inline details are closed and the
                // contact allows a card. It also needs an ITwsDisplay DataContext.
                if (useInfocard && !this.OpenDetails && this.Contact != null)
                {
                    if (Contact.InfocardContent.CanShowInfocard)
                    {
                        DependencyObject uiElement = VisualTreeHelper.GetParent(this);
                        ITwsDisplay display = this.DataContext as ITwsDisplay;
                        if (display != null)
                        {
                            _infocard.Init((FrameworkElement)uiElement, Contact, display, smallDisplay(), this.ForceNormalDisplay);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion


        #region Method


        /// <summary>
        /// op is the requested open state. The mouse path passes !OpenDetails, while the toggle
        /// button passes the current OpenDetails. For grouped instances an open is broadcast so the
        /// others close, and the static last-opened id is set to this control's id, or to null on
        /// close.
        /// </summary>
        private void onOpenDetails(bool op)
        {
            try
            {
                if (!CanOpenContactDetails) return;

                OpenDetails = op;
                if (SingleOpenGroup != null)
                {
                    if (OpenDetails)
                    {
                        CMessengerManager.CONTACTS_OPEN_SINGLE_INFOCARD.Send(__id__);
                    }
                    __lastDetailsOpened__ = OpenDetails ? getId() : null;
                }
                openDetails();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Reset in finally so the next mouse-up needs a fresh press, even when the method
                // returns early or throws.
                _protectedMouseClickToOpen = false;
            }
        }

		/// <summary>
		/// Applies OpenDetails to the inline card, then refreshes. The &amp;&amp; binds tighter, so
		/// the branch runs when details are allowed, or for an incoming-call alert while details
		/// are still closed. Inside it, nothing happens without a contact that has a non-blank
		/// PersonGuid. Outside it, only updateDisplay runs.
		/// </summary>
		private void openDetails()
        {
            try
            {
                if (_contentPresenterInfocard != null)
                {
                    if (CanOpenContactDetails || OpenAlerterIncomingCall && !OpenDetails)
                    {
                        if (Contact != null && !string.IsNullOrWhiteSpace(Contact.Contact.PersonGuid))
                        {
                            if (OpenAlerterIncomingCall)
                            {
                                OpenDetails = true;
                            }
                            displayInternalInfocard(OpenDetails);
                            updateDisplay();
                             
                        }
                    }
                    else
                    {
                        updateDisplay();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }


        /// <summary>
        /// Opening builds a card only if the contact can show one and none is present, so repeated
        /// opens keep the existing card. Closing stores the card's LastIndex in lastIndexOfDetails
        /// before removing it, so the next card reopens on the same item.
        /// </summary>
        private void displayInternalInfocard(bool open)
        {
            try
            {
                if (_contentPresenterInfocard != null)
                {
                    if (open && Contact.InfocardContent.CanShowInfocard && _contentPresenterInfocard.Content == null)
                    {
                        MyDisplayInfocard card = new MyDisplayInfocard() { Contact = Contact, MinHeight = 150 };
                        if (OpenAlerterIncomingCall)
                        {
                            card.SelectItemByName("visitcard");
                        }

                        _contentPresenterInfocard.Content = card;

                        // -1 means no item was saved yet. The card then keeps its own default
                        // selection, or "visitcard" for an alert.
                        if (lastIndexOfDetails != -1)
                            ((MyDisplayInfocard)this._contentPresenterInfocard.Content).SelectItem(lastIndexOfDetails);
                    }
                    else if (!open && _contentPresenterInfocard.Content != null)
                    {
                        lastIndexOfDetails = ((MyDisplayInfocard)this._contentPresenterInfocard.Content).LastIndex;
                        _contentPresenterInfocard.Content = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }


        private void onCommandAction(object obj)
		{
			try
			{
				// With no default number nothing is sent.
				if (Contact.CurrentDefaultNumber != null) {
					CContactAction contactAction = new CContactAction();
					contactAction.ContactGuid = Contact.Contact.Guid;
					// Interception applies only when the supervised line is ringing and the contact is not
					// blacklisted. Otherwise a plain call is sent and carries the contact as Data.
					// The tooltip in onToolTipOpening tests the same condition, so the two must
					// stay in step.
					if (Contact.CurrentSupervisionState?.State == ESupervisionsStates.RINGING && !Contact.IsInBlackList()) {
						contactAction.ContactAction = EContactAction.Interception;
						contactAction.Value = Contact.CurrentDefaultNumber.Value;
					} else {
						contactAction.ContactAction = EContactAction.Call;
						contactAction.Value = Contact.CurrentDefaultNumber.Value;
						contactAction.Data = Contact;
					}
					// The action is only broadcast on CONTACT_ACTION. Placing or intercepting the
					// call is left to whoever receives it.
					CMessengerManager.CONTACT_ACTION.Send(contactAction);

				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}

        private void myToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current OpenDetails unchanged, which onOpenDetails stores and then
            // applies.
            this.onOpenDetails(OpenDetails);
        }

        /// <summary>
        /// Rebuilds the tooltip text at each opening so it reflects the current ringing state and
        /// number. Example: a contact not ringing with number 1234 gets "&lt;CallNumber&gt; 1234",
        /// plus the DoubleClick hint on a new line when the link needs a double click.
        /// </summary>
        private void onToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                MyHyperlinkButton element = sender as MyHyperlinkButton;
                if (element != null)
                {
                    var toolTip = ToolTipService.GetToolTip(element);
                    StringBuilder builder = new StringBuilder();
                    if (Contact.CurrentSupervisionState?.State == ESupervisionsStates.RINGING && !Contact.IsInBlackList())
                    {
                        builder.Append($"{TWS_Localizing.Languages.Language.InterceptNumber} ");
                    }
                    else
                    {
                        builder.Append($"{TWS_Localizing.Languages.Language.CallNumber} ");
                    }
                    builder.Append(Contact.CurrentDefaultNumber.Value);
                    if (element.IsDoubleClick)
                    {
                        builder.AppendLine();
                        builder.Append(TWS_Localizing.Languages.Language.DoubleClick);
                    }
                    
                    ToolTipService.SetToolTip(element, builder.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns early without a contact. Otherwise it chooses the external or inline card, then
        /// sets the calendar icon, picture size, summary visibility, top margin and toggle
        /// visibility from smallDisplay, OpenDetails, ForceNormalDisplay and CanOpenContactDetails.
        /// </summary>
        private void updateDisplay()
		{
            try
            {
                if (Contact == null)
                {
                    return;
                }
                // With the external card active, the inline card is forced closed, and
                // displayInternalInfocard saves its selected index. In any other case the external
                // card is dismissed through Explose.
                if (this.UseExternalInfocard && this.CanOpenContactDetails)
                {
                    infocard(UseExternalInfocard && CanOpenContactDetails, smallDisplay());
                    if (this.UseExternalInfocard)
                    {
                        this.OpenDetails = false;
                        displayInternalInfocard(OpenDetails);
                    }
                }
                else
                {
                    this._infocard?.Explose();
                }

                var iconCalendarForSmallDisplay = this.GetTemplateChild("iconCalendarForSmallDisplay") as Grid;
                if (iconCalendarForSmallDisplay != null)
                {
                    // The calendar icon shows only in Minimal mode with details closed and without
                    // ForceNormalDisplay.
                    if (!smallDisplay())
                    {
                        iconCalendarForSmallDisplay.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        iconCalendarForSmallDisplay.Visibility = this.OpenDetails || this.ForceNormalDisplay ? Visibility.Collapsed : Visibility.Visible;
                    }
                }

                if (smallDisplay() && !this.ForceNormalDisplay && this._displayPicture != null)
                {
                    // In small mode the header shrinks to no photo and no summary while closed,
                    // and grows back to a normal picture and summary when opened.
                    if (OpenDetails)
                    {
                        this._displayPicture.Size = EDisplayPictureSize.Normal;
                        this._contentPresenterSummary.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this._displayPicture.Size = EDisplayPictureSize.NoPhoto;
                        this._contentPresenterSummary.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    if (this._displayPicture != null)
                    {
                        this._displayPicture.Size = EDisplayPictureSize.Normal;
                    }
                    if (this._contentPresenterSummary != null)
                    {
                        this._contentPresenterSummary.Visibility = Visibility.Visible;
                    }
                }



                // The top offset of -2 never changes. The right margin is 18 in small mode with
                // details closed, -18 when TopAlwaysDisplay is set and details are open or the
                // display is not small, and 0 otherwise, including for group contacts and the
                // external card.
                if (this._contentPresenterTop != null)
				{
					if (CanOpenContactDetails && !UseExternalInfocard && !Contact.Contact.IsGroup)
					{
                        if (OpenDetails || !smallDisplay())
                        {
                            if (TopAlwaysDisplay)
                                _contentPresenterTop.Margin = new Thickness(0, -2, -18, 0);
                            else
                                _contentPresenterTop.Margin = new Thickness(0, -2, 0, 0);
                        }
                        else
                        {
                            _contentPresenterTop.Margin = new Thickness(0, -2, 18, 0);
                        }
                    }
					else
						this._contentPresenterTop.Margin = new Thickness(0, -2, 0, 0);
				}

				if (!CanOpenContactDetails && this._myToggleButton != null)
					this._myToggleButton.Visibility = Visibility.Collapsed;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}


        /// <summary>
        /// DisplayMode wins when set; otherwise the contact's DisplayMode decides. Only Minimal
        /// returns true. With both DisplayMode and Contact null, the access throws, and the catch
        /// logs it and returns false.
        /// </summary>
        private bool smallDisplay()
        {
            try
            {
                if (DisplayMode != null)
                {
                    if (DisplayMode == EDisplayContact.Minimal)
                    {
                        return true;
                    }

                    return false;
                }
                else
                {
                   

                    if (Contact.DisplayMode == EDisplayContact.Minimal)
                    {
                        return true;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Builds a data-based key for the static last-opened id, unlike __id__, which is random
        /// per instance. It reads a "Guid" property from the DataContext by reflection and falls
        /// back to Contact.Guid. A Guid property that is not a string makes the cast throw, and the
        /// catch returns null.
        /// </summary>
        private string getId()
        {
            try
            {
                if (this.DataContext == null) return null;

                string guid = string.Empty;
                var guidInfo = this.DataContext.GetType().GetProperty("Guid");
                if (guidInfo != null)
                {
                    guid = (string)guidInfo.GetValue(this.DataContext);
                }
                else if (this.Contact != null)
                {
                    guid = this.Contact.Guid;
                }

                // The group name is appended so the same item in different groups gets different
                // keys, for example "a1" in "Fav" gives "a1Fav".
                return guid + this.SingleOpenGroup;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        

		#endregion



		#region Members

		private UIElement _contentTop;
		private UIElement _contentBottom;
        private UIElement _contentSummary;

        private ContentPresenter _contentPresenterTop;
        private ContentPresenter _contentPresenterBottom;
        private ContentPresenter _contentPresenterSummary;

		private ContentPresenter _contentPresenterInfocard;
        private MyHyperlinkButton _hyperlinkDisplayName;

		private MyToggleButton _myToggleButton;

		private CInfocard _infocard;

		private MyDisplayPicture _displayPicture;

        /// <summary>
        /// Inline card item to restore on the next open, or -1 when none has been saved. It is kept
        /// per instance across close and open.
        /// </summary>
        private int lastIndexOfDetails = -1;
        /// <summary>
        /// Random per instance and sent in CONTACTS_OPEN_SINGLE_INFOCARD broadcasts, so a receiver
        /// can tell its own message from another's.
        /// </summary>
        private string __id__ = Guid.NewGuid().ToString();
        /// <summary>
        /// Static, so it is shared by every instance in every group, and only one id is remembered
        /// at a time.
        /// </summary>
        private static string __lastDetailsOpened__ = null;
        private bool _protectedMouseClickToOpen = false;
        /// <summary>
        /// Tracks whether the messenger subscriptions are active, so that Loaded does not subscribe
        /// twice.
        /// </summary>
        private bool _messengerReceived = false;

        private static int countInstance = 0;
        /// <summary>
        /// Contact property names whose change triggers updateDisplay.
        /// </summary>
        string[] _checkPropertiesChanged = new string[] {
            "DisplayMode"
        };

        #endregion
        
        
        #region IDisposable Support

        /// <summary>
        /// Drops messenger subscriptions, event handlers and template
        /// references.
        /// </summary>
        public void Dispose()
        {
            // Releases the same subscriptions and handlers that the constructor, OnApplyTemplate
            // and onContactUpdate attached. The Loaded and Unloaded handlers stay attached.
            CMessengerManager.PREFERENCECHANGED.Unreceive(this, "EnabledInfocard", onEnabledInfocard);
            CMessengerManager.CONTACTS_OPEN_SINGLE_INFOCARD.Unreceive(this, onSingleOpen);

            if (this.Contact != null)
            {
                this.Contact.PropertyChanged -= this.onContactPropertyChanged;
            }

            if(this._hyperlinkDisplayName != null)
            {
                this._hyperlinkDisplayName.ToolTipOpening -= onToolTipOpening;
            }


            if (_myToggleButton != null)
            {
                this._myToggleButton.Click -= myToggleButton_Click;
            }

            // The setters run RemoveVisualChild and RemoveLogicalChild with null. The fields and
            // template references are then set to null so the control no longer holds those
            // elements.
            this.ContentTop = null;
            this.ContentBottom = null;
            this.ContentSummary = null;

            this._infocard = null;
            this._displayPicture = null;

            this._contentTop = null;
            this._contentBottom = null;
            this._contentSummary = null;

            this._contentPresenterTop = null;
            this._contentPresenterBottom = null;
            this._contentPresenterSummary = null;

            this._contentPresenterInfocard = null;
            this._hyperlinkDisplayName = null;

            this._myToggleButton = null;

        }
        #endregion
    }
}

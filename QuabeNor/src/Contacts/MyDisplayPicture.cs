/*
 * Draws a contact's picture circle (default icon style and color, presence dot, supervision ring)
 * and keeps it in step with the contact. Changes to Contact, ContactsList, Size or BorderColor run
 * static callbacks, which call the refresh methods updateDisplayPresence, update, updateSize and
 * setSupervisionColor. OnApplyTemplate first fetches the named template parts those methods draw
 * on, and each refresh checks a part for null before touching the visuals. While loaded, the
 * control listens to the contact's PropertyChanged and redraws presence or supervision on the UI
 * thread. Unloaded runs Dispose, which drops that listener and the part references, and Loaded
 * fetches the parts and subscribes again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using QuabeNor.Behavior;
using QuabeNor.Theme;
using RaldaNo;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace QuabeNor.Contacts
{
    public class MyDisplayPicture : Control, IDisposable
    {
        // part names ---------
        Grid _layoutPicture;
        /// <summary>
        /// Optional part: updateSize scales it only when the template provides it.
        /// </summary>
        Grid _layoutChecker;
        /// <summary>
        /// Ring whose stroke color the supervision animation drives; setSupervisionColor(Brush)
        /// starts no animation while this is null.
        /// </summary>
        Ellipse _supervisionBorder;
        Ellipse _ellipsePresence;
        /// <summary>
        /// Shown only for the NoPhoto size; updateSize sets its visibility on every call.
        /// </summary>
        Ellipse _noPhotoBorder;
        /// <summary>
        /// Presence button; updateDisplayPresence shows it only for user contacts with ShowPresence
        /// on and attaches the presence menu to it.
        /// </summary>
        MyButton _buttonPresence;
        MyIconControl _defaultPicture;

        private const string __displaySelectContact__ = "SelectBox";

        /// <summary>
        /// Most recent supervision storyboard, created anew for each animation;
        /// cellBackgroundChangeStory_Completed reads this field to detach its handler.
        /// </summary>
        Storyboard CellBackgroundChangeStory;
        /// <summary>
        /// Target brush of the last supervision animation started; setSupervisionColor(Brush)
        /// compares it by reference, and it is copied into BorderColor when the animation
        /// completes.
        /// </summary>
        private Brush _brush;

        #region Properties

        /// <summary>
        /// Setting it runs onContactChanged, which moves the PropertyChanged subscription to the
        /// new contact and redraws presence, style, size and supervision.
        /// </summary>
        public IContactBase Contact
        {
            get
            {
                return (IContactBase)GetValue(ContactProperty);
            }
            set
            {
                SetValue(ContactProperty, value);
            }
        }

        /// <summary>
        /// When set, update forces the group icon style whatever the contact is, and
        /// changeDefaultPictureColor keys the color on ContactsList.ContactsList.Guid when there is
        /// no contact with an inner Contact.
        /// </summary>
        public CContactsListExt ContactsList
        {
            get
            {
                return (CContactsListExt)GetValue(ContactsListProperty);
            }
            set
            {
                SetValue(ContactsListProperty, value);
            }
        }

        /// <summary>
        /// Scale preset applied by updateSize; NoPhoto also swaps in the compact template.
        /// </summary>
        public EDisplayPictureSize Size
        {
            get
            {
                return (EDisplayPictureSize)GetValue(SizeProperty);
            }
            set
            {
                SetValue(SizeProperty, value);
            }
        }


        /// <summary>
        /// Starting color of the next supervision animation. It is written back when an animation
        /// completes, so each animation runs from the previous target.
        /// </summary>
        public System.Windows.Media.Brush BorderColor
        {
            get
            {
                return GetValue(BorderColorProperty) as Brush;
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }

        /// <summary>
        /// Within this class, only updateDisplayPresence reads this, and it attaches the menu only
        /// when it holds at least one item; changing it runs no callback, so a new value shows at
        /// the next refresh.
        /// </summary>
        public ObservableCollection<IMenuItem> MenuPresence
        {
            get
            {
                return (ObservableCollection<IMenuItem>)GetValue(MenuPresenceProperty);
            }
            set
            {
                SetValue(MenuPresenceProperty, value);
            }
        }

        public bool CanSelected
        {
            get
            {
                return (bool)GetValue(CanSelectedProperty);
            }
            set
            {
                SetValue(CanSelectedProperty, value);
            }
        }

        public bool CanEdit
        {
            get
            {
                return (bool)GetValue(CanEditProperty);
            }
            set
            {
                SetValue(CanEditProperty, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        public System.Windows.Input.ICommand CommandSelected
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(CommandSelectedProperty);
            }
            set
            {
                SetValue(CommandSelectedProperty, value);
            }
        }

        public object CommandSelectedParameter
        {
            get
            {
                return GetValue(CommandSelectedParameterProperty);
            }
            set
            {
                SetValue(CommandSelectedParameterProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true; it has no change callback, so a new value is seen only at the next
        /// updateDisplayPresence.
        /// </summary>
        public bool ShowPresence
        {
            get
            {
                return (bool)GetValue(ShowPresenceProperty);
            }
            set
            {
                SetValue(ShowPresenceProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false, and then setSupervisionColor() leaves the ring untouched; no change
        /// callback.
        /// </summary>
        public bool ShowSupervision
        {
            get
            {
                return (bool)GetValue(ShowSupervisionProperty);
            }
            set
            {
                SetValue(ShowSupervisionProperty, value);
            }
        }

        /// <summary>
        /// Forces the group icon style in update, as room-GUID group contacts do; no change
        /// callback.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return (bool)GetValue(IsGroupProperty);
            }
            set
            {
                SetValue(IsGroupProperty, value);
            }
        }
        #endregion


        #region DependencyProperties setter

        /// <summary>
        /// Re-runs style, color and size for the new list; presence and supervision are not redrawn
        /// here because they depend only on Contact.
        /// </summary>
        private static void onContactsListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyDisplayPicture disp = (d as MyDisplayPicture);

            if (disp != null)
            {
                disp.update();
                disp.updateSize();
            }
        }
        /// <summary>
        /// Moves the PropertyChanged handler from the old contact to the new one, then redraws. The
        /// new contact is subscribed here only when the control is already loaded, because onLoad
        /// subscribes otherwise and Unloaded removes it. Exceptions from the refresh methods are
        /// logged, not rethrown.
        /// </summary>
        private static void onContactChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                MyDisplayPicture disp = (d as MyDisplayPicture);

                if (disp != null)
                {
                    IContactBase oldContact = e.OldValue as IContactBase;
                    if (oldContact != null)
                    {
                        oldContact.PropertyChanged -= disp.onContactPropertyChanged;
                    }
                    IContactBase newContact = e.NewValue as IContactBase;
                    if (newContact != null && disp.IsLoaded)
                    {
                        newContact.PropertyChanged += disp.onContactPropertyChanged;
                    }

                    disp.updateDisplayPresence();
                    disp.update();
                    disp.updateSize();
                    disp.setSupervisionColor();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Shared change callback for Size and BorderColor; any exception, including one from a
        /// target that is not a MyDisplayPicture, is swallowed.
        /// </summary>
        private static void updateSize(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                (d as MyDisplayPicture).updateSize();
            }
            catch (Exception)
            { }
        }

        private static void updateSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }


        #endregion

        #region DependencyProperties
        /// <summary>
        /// The contact's PropertyChanged handler is attached in onLoad, and moved to the new
        /// contact when the contact is replaced while loaded.
        /// </summary>
        public static readonly DependencyProperty ContactProperty = DependencyProperty.RegisterAttached("Contact", typeof(IContactBase), typeof(MyDisplayPicture), new PropertyMetadata(null, onContactChanged));

        public static readonly DependencyProperty ContactsListProperty = DependencyProperty.RegisterAttached("ContactsList", typeof(CContactsListExt), typeof(MyDisplayPicture), new PropertyMetadata(null, onContactsListChanged));
        /// <summary>
        /// Defaults to Normal, which takes the default branch of updateSize: every scale stays 1
        /// and the margin is 0.
        /// </summary>
        public static readonly DependencyProperty SizeProperty = DependencyProperty.RegisterAttached("Size", typeof(EDisplayPictureSize), typeof(MyDisplayPicture), new PropertyMetadata(EDisplayPictureSize.Normal, updateSize));


        /// <summary>
        /// Defaults to Transparent, so the first supervision animation starts from a lighter shade
        /// of its target; changes run updateSize.
        /// </summary>
        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.RegisterAttached("BorderColor", typeof(Brush), typeof(MyDisplayPicture), new PropertyMetadata(System.Windows.Media.Brushes.Transparent, updateSize));

        public static readonly DependencyProperty MenuPresenceProperty = DependencyProperty.RegisterAttached("MenuPresence", typeof(ObservableCollection<IMenuItem>), typeof(MyDisplayPicture), new PropertyMetadata(null));

        public static readonly DependencyProperty CanSelectedProperty = DependencyProperty.RegisterAttached("CanSelected", typeof(bool), typeof(MyDisplayPicture), new PropertyMetadata(false));
        public static readonly DependencyProperty CanEditProperty = DependencyProperty.RegisterAttached("CanEdit", typeof(bool), typeof(MyDisplayPicture), new PropertyMetadata(false));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(MyDisplayPicture), new PropertyMetadata(false, updateSelected));

        public static readonly DependencyProperty CommandSelectedProperty = DependencyProperty.RegisterAttached("CommandSelected", typeof(System.Windows.Input.ICommand), typeof(MyDisplayPicture), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty CommandSelectedParameterProperty = DependencyProperty.RegisterAttached("CommandSelectedParameter", typeof(object), typeof(MyDisplayPicture), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ShowPresenceProperty = DependencyProperty.Register("ShowPresence", typeof(bool), typeof(MyDisplayPicture), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowSupervisionProperty = DependencyProperty.Register("ShowSupervision", typeof(bool), typeof(MyDisplayPicture), new PropertyMetadata(false));

        public static readonly DependencyProperty IsGroupProperty = DependencyProperty.Register("IsGroup", typeof(bool), typeof(MyDisplayPicture), new PropertyMetadata(false));
        #endregion
        /// <summary>
        /// Loaded and Unloaded work as a pair: Unloaded releases the contact handler and the parts,
        /// and Loaded fetches them again, so the control can leave and re-enter the visual tree.
        /// </summary>
        public MyDisplayPicture()
        {
            Loaded += new RoutedEventHandler(onLoad);
            Unloaded += new RoutedEventHandler(onUnloaded);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="MyDisplayPicture" /> class.
        /// </summary>
        ~MyDisplayPicture()
        {

        }

        /// <summary>
        /// Detaches from the current Contact and clears the part references. A null _layoutPicture
        /// is what makes onLoad fetch the parts again, and until then the refresh methods skip
        /// drawing.
        /// </summary>
        public void Dispose()
        {
            if (Contact != null)
            {
                Contact.PropertyChanged -= onContactPropertyChanged;
            }
            _layoutPicture = null;
            _supervisionBorder = null;
            _ellipsePresence = null;
            _noPhotoBorder = null;
            _buttonPresence = null;
            _defaultPicture = null;
        }

        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Fetches the parts only when they are null, either after Dispose or before any template
        /// has been applied, then subscribes to the current contact.
        /// </summary>
        private void onLoad(object sender, RoutedEventArgs e)
        {
            if (_layoutPicture == null)
            {
                // Calling this directly re-reads the parts of the template already in place and
                // redraws everything.
                OnApplyTemplate();
            }
            if (Contact != null)
            {
                Contact.PropertyChanged += onContactPropertyChanged;
            }
        }

        /// <summary>
        /// The work is handed to the IDispatcherHelper from the SimpleIoc container so the visuals
        /// are touched on the UI thread. Only PresenceTWS and CurrentSupervisionState changes
        /// redraw anything; other property names are ignored.
        /// </summary>
        private void onContactPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                if (e.PropertyName == nameof(CContactBase.PresenceTWS))
                {
                    setPresenceColor();
                }

                if (e.PropertyName == nameof(CContactExt.CurrentSupervisionState))
                {
                    setSupervisionColor();
                }
            });
        }

        /// <summary>
        /// Acts only while ShowSupervision is on. A CContactExt with a supervision state gives a
        /// brush that BrushConverter parses from its Color string, such as a named color or a #hex
        /// value. Any other contact, or a null state, gives a transparent brush, which fades out a
        /// ring shown earlier.
        /// </summary>
        private void setSupervisionColor()
        {
            if (ShowSupervision)
            {
                CContactExt contactExt = Contact as CContactExt;
                if (contactExt != null && contactExt.CurrentSupervisionState != null)
                {
                    setSupervisionColor((SolidColorBrush)new BrushConverter().ConvertFrom(contactExt.CurrentSupervisionState.Color));
                }
                else
                {
                    setSupervisionColor(new SolidColorBrush(Colors.Transparent));
                }
            }
        }

        /// <summary>
        /// Fetches the named parts, then redraws in the same order as onContactChanged; the parts
        /// must be assigned first because each refresh reads them. A missing part is just null. A
        /// part of the wrong type throws at its cast, and the catch ends the method silently,
        /// leaving later parts unassigned and nothing redrawn.
        /// </summary>
        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();

                _layoutPicture = (Grid)GetTemplateChild("layoutPicture");
                _layoutChecker = (Grid)GetTemplateChild("layoutChecker");
                _supervisionBorder = (Ellipse)GetTemplateChild("SupervisionBorder");
                _noPhotoBorder = (Ellipse)GetTemplateChild("NoPhotoBorder");
                _ellipsePresence = (Ellipse)GetTemplateChild("EllipsePresence");
                _defaultPicture = (MyIconControl)GetTemplateChild("DefaultPicture");

                _buttonPresence = (MyButton)GetTemplateChild("buttonPresence");
                updateDisplayPresence();

                update();
                updateSize();
                setSupervisionColor();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the button only when there is a contact whose inner Contact is a user and
        /// ShowPresence is on; it then paints the dot and attaches MenuPresence through
        /// ContextMenuBehavior if the menu has items. Otherwise the button is collapsed. A null or
        /// empty menu leaves IsEnabled and the attached content as they were.
        /// </summary>
        public void updateDisplayPresence()
        {
            if (_buttonPresence != null)
            {
                if (Contact != null &&
                        Contact.Contact.IsUser &&
                        ShowPresence)
                {
                    _buttonPresence.Visibility = Visibility.Visible;
                    setPresenceColor();

                    if (MenuPresence != null && MenuPresence.Count > 0)
                    {
                        _buttonPresence.IsEnabled = true;
                        ContextMenuBehavior.SetContent((_buttonPresence), MenuPresence);
                    }
                }
                else
                {
                    _buttonPresence.Visibility = Visibility.Collapsed;
                }
            }
        }

        private SolidColorBrush getColor()
        {
            int colorCode = getColorCode();
            if (colorCode != 0)
            {
                List<SolidColorBrush> brushes = new List<SolidColorBrush>();
                for (int index = 0; index < 100; index++)
                {
                    if (Application.Current.Resources.Contains(string.Format("ContactsPallet.Color{0}", index)))
                    {
                        brushes.Add((SolidColorBrush)Application.Current.Resources[string.Format("ContactsPallet.Color{0}", index)]);
                    }
                }

                int indexInList = (colorCode % brushes.Count());

                return brushes[indexInList] as SolidColorBrush;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Picks the default icon style from application resources: the group circle for a
        /// room-GUID group contact or when IsGroup is set, the company circle for companies, and
        /// the avatar circle otherwise. A non-null ContactsList then overrides that choice with the
        /// group circle. Exceptions are logged.
        /// </summary>
        private void update()
        {
            try
            {
                // default picture Style 
                if (_defaultPicture != null)
                {
                    if ((Contact != null && Contact.Contact.IsGroup && Contact.Contact.Type == EContactType.eRoomGUID) || IsGroup)
                    {
                        _defaultPicture.Style = Application.Current.Resources["PictoStyle.DefaultGroupCircle"] as Style;
                    }
                    else if (Contact != null && Contact.IsCompany)
                    {
                        _defaultPicture.Style = Application.Current.Resources["PictoStyle.DefaultCompanyCircle"] as Style;
                    }
                    else
                    {
                        _defaultPicture.Style = Application.Current.Resources["PictoStyle.DefaultAvatarCircle"] as Style;
                    }

                    if (ContactsList != null)
                    {
                        _defaultPicture.Style = Application.Current.Resources["PictoStyle.DefaultGroupCircle"] as Style;
                    }
                }

                changeDefaultPictureColor();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Colors the default icon from ThemeManager.GetMyColor, keyed by a GUID. A CCollabGroup
        /// with owner GUIDs whose inner contact is of user type uses the last owner GUID. Other
        /// contacts use their own Guid, and with no contact the contact list's Guid is used. A null
        /// or non-solid result leaves the icon unchanged.
        /// </summary>
        private void changeDefaultPictureColor()
        {
            SolidColorBrush color = null;
            if (Contact != null && Contact.Contact != null)
            {
                if (Contact is CCollabGroup && Contact.Contact.GroupCollab.Ownerguids != null && Contact.Contact.Type == EContactType.eUserGUID)
                {
                    color = (ThemeManager.Instance.GetMyColor(Contact.Contact.GroupCollab.Ownerguids.Last(), false) as SolidColorBrush);
                }
                else
                {
                    color = (ThemeManager.Instance.GetMyColor(Contact.Contact.Guid, false) as SolidColorBrush);
                }
            }
            else if (ContactsList != null && ContactsList.ContactsList != null)
            {
                color = (ThemeManager.Instance.GetMyColor(ContactsList.ContactsList.Guid, false) as SolidColorBrush);
            }

            if (color != null && _defaultPicture != null)
            {
                // Color and Background each get a new brush built from the theme color, then
                // Update redraws the icon.
                _defaultPicture.Color = new SolidColorBrush(color.Color);
                _defaultPicture.Background = new SolidColorBrush(color.Color);
                _defaultPicture.Update();
            }
        }

        private int getColorCode()
        {
            int code = 0;
            string dataCode = Contact.Contact.Guid ?? Contact.Contact.PersonGuid;
            if (!string.IsNullOrWhiteSpace(dataCode))
            {
                foreach (string part in dataCode.Replace("-", "").SplitInParts(2).ToArray())
                {
                    code += int.Parse(part, System.Globalization.NumberStyles.HexNumber);
                }
            }
            return code;
        }

        /// <summary>
        /// Verify if must to use default Avatar or personal
        /// </summary>
        /// <returns>bool</returns>
        private bool useDefaultAvatar()
        {
            try
            {
                if (Contact != null)
                {
                    if (string.IsNullOrWhiteSpace(Contact.CurrentPicture))
                    {
                        return true;
                    }

                    if (!string.IsNullOrWhiteSpace(Contact.CurrentPicture))
                    {
                        if (Contact.CurrentPicture.ToLower().Contains("default") || Contact.CurrentPicture.ToLower().Contains("servername"))
                        {
                            return true;
                        }
                    }

                    if (!Uri.IsWellFormedUriString(Contact.CurrentPicture, UriKind.RelativeOrAbsolute))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Maps StatusBusy to a presence brush. Anything that does not parse as an
        /// ETwsPresences, or a missing presence, uses the default brush.
        /// </summary>
        private void setPresenceColor()
        {
            if (_ellipsePresence != null)
            {
                CContactBase contactbase = Contact as CContactBase;
                ETwsPresences type_prences;

                // Enum.TryParse is case-sensitive here: a StatusBusy of "BUSY" gives the Busy
                // brush, while "busy" fails to parse and falls back to the default brush. A
                // resource that is missing or is not a SolidColorBrush leaves Fill null.
                if (contactbase != null && contactbase.PresenceTWS != null && Enum.TryParse(contactbase.PresenceTWS.StatusBusy, out type_prences))
                {
                    switch (type_prences)
                    {
                        case ETwsPresences.ONLINE:
                            _ellipsePresence.Fill = Application.Current.TryFindResource("SeldarexPresence.Online") as SolidColorBrush;
                            break;

                        case ETwsPresences.ABSENT:
                            _ellipsePresence.Fill = Application.Current.TryFindResource("SeldarexPresence.Absent") as SolidColorBrush;
                            break;

                        case ETwsPresences.BUSY:
                            _ellipsePresence.Fill = Application.Current.TryFindResource("SeldarexPresence.Busy") as SolidColorBrush;
                            break;

                        default:
                            _ellipsePresence.Fill = Application.Current.TryFindResource("SeldarexPresence.Default") as SolidColorBrush;
                            break;
                    }
                }
                else
                {
                    CLogger.Debug("set SeldarexPresence.Default");
                    _ellipsePresence.Fill = Application.Current.TryFindResource("SeldarexPresence.Default") as SolidColorBrush;
                }
            }
        }

        /// <summary>
        /// Animates the ring's stroke color toward brush over 300 ms, from the current BorderColor.
        /// </summary>
        private void setSupervisionColor(Brush brush)
        {
            if (brush != null)
            {
                // Brushes are compared as text, so any transparent SolidColorBrush counts as
                // transparent. Example: on a fresh control, where _brush is null, a transparent
                // brush does nothing. After a red target has been stored, a new transparent
                // instance differs by reference, so the ring fades from red to transparent.
                if ((_brush != null && _brush != brush) || brush.ToString() != Brushes.Transparent.ToString())
                {
                    if (_supervisionBorder != null)
                    {
                        _brush = brush;
                        // After a completed animation, BorderColor holds that animation's target.
                        var colorFrom = (BorderColor as SolidColorBrush).Color;
                        var colorTo = ((SolidColorBrush)brush).Color;

                        // With no previous color, the animation starts from HlsColor.Lighter(1.5f)
                        // of the target rather than from transparent.
                        if (colorFrom == Colors.Transparent)
                        {
                            HlsColor hlsColor = new HlsColor(colorTo);
                            colorFrom = hlsColor.Lighter(1.5f);
                        }

                        var color = new ColorAnimation
                        {
                            From = colorFrom,
                            To = colorTo,
                            Duration = new TimeSpan(0, 0, 0, 0, 300)
                        };

                        // Beginning a storyboard on a property that is already animated replaces
                        // the earlier animation (SnapshotAndReplace is the default handoff).
                        CellBackgroundChangeStory = new Storyboard();
                        CellBackgroundChangeStory.Completed += cellBackgroundChangeStory_Completed;
                        // The stroke must be a SolidColorBrush for the
                        // (Ellipse.Stroke).(SolidColorBrush.Color) path to resolve.
                        if (_supervisionBorder.Stroke == null)
                        {
                            _supervisionBorder.Stroke = new SolidColorBrush(Colors.Transparent);
                        }
                        Storyboard.SetTarget(color, _supervisionBorder);
                        Storyboard.SetTargetProperty(color, new PropertyPath("(Ellipse.Stroke).(SolidColorBrush.Color)"));

                        CellBackgroundChangeStory.Children.Add(color);
                        CellBackgroundChangeStory.Begin();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the target just reached in BorderColor so the next animation starts from it;
        /// setting BorderColor also runs updateSize through its change callback.
        /// </summary>
        private void cellBackgroundChangeStory_Completed(object sender, EventArgs e)
        {
            CellBackgroundChangeStory.Completed -= cellBackgroundChangeStory_Completed;
            SetValue(BorderColorProperty, _brush);
        }

        /// <summary>
        /// Apply size property
        /// </summary>
        private void updateSize()
        {
            // Applies the presets only when _layoutPicture exists and already carries a
            // ScaleTransform, which the template must supply because the default LayoutTransform
            // is an identity matrix. This method replaces it with another ScaleTransform, so the
            // check stays true on later calls.
            if (_layoutPicture != null && _layoutPicture.LayoutTransform is ScaleTransform)
            {
                double size = 1;
                double size_presence = 1;
                double size_checker = 1;

                Thickness margin = new Thickness(0);

                // Worked case: Huge scales the picture and checker by 2.5 and the presence button
                // by 1.8, with a 10-unit right margin. Normal takes the default branch, keeping
                // every scale at 1 and the margin at 0. The margin is assigned on every call, so
                // leaving Huge resets it.
                switch (Size)
                {
                    case EDisplayPictureSize.Big:
                        size = 1.25;
                        size_presence = 1.25;
                        size_checker = 1.25;
                        break;

                    case EDisplayPictureSize.Bigger:
                        size = 1.5;
                        size_presence = 1.5;
                        size_checker = 1.5;
                        break;

                    case EDisplayPictureSize.Huge:
                        size = 2.5;
                        size_presence = 1.8;
                        size_checker = 2.5;
                        margin = new Thickness(0, 0, 10, 0);
                        break;

                    case EDisplayPictureSize.Small:
                        size = 0.85;
                        size_presence = 0.85;
                        size_checker = 0.85;
                        break;

                    case EDisplayPictureSize.Smaller:
                        size = 0.7;
                        size_presence = 0.7;
                        size_checker = 0.7;
                        break;

                    case EDisplayPictureSize.NoPhoto:
                        size = 1;
                        size_presence = 1;
                        size_checker = 1;
                        break;

                    default:
                        break;
                }

                // Assigning a different template makes WPF build a new visual tree and call
                // OnApplyTemplate again, which fetches the new parts and runs updateSize once
                // more. The lines below still act on the parts fetched before the swap.
                if (Size == EDisplayPictureSize.NoPhoto)
                {
                    this.Template = (System.Windows.Application.Current.Resources["MyDisplayPictureCompactTemplate"] as System.Windows.Controls.ControlTemplate);
                    _noPhotoBorder.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Template = (System.Windows.Application.Current.Resources["MyDisplayPictureTemplate"] as System.Windows.Controls.ControlTemplate);
                    _noPhotoBorder.Visibility = Visibility.Collapsed;
                }

                // UpdateLayout forces a layout pass at once so the new scale is measured before
                // the next part is scaled.
                _layoutPicture.LayoutTransform = new ScaleTransform { ScaleX = size, ScaleY = size };
                _layoutPicture.UpdateLayout();

                _buttonPresence.LayoutTransform = new ScaleTransform { ScaleX = size_presence, ScaleY = size_presence };
                _buttonPresence.Margin = margin;
                _buttonPresence.UpdateLayout();

                if (_layoutChecker != null)
                {
                    _layoutChecker.LayoutTransform = new ScaleTransform { ScaleX = size_checker, ScaleY = size_checker };
                    _layoutChecker.UpdateLayout();
                }
            }
        }
    }
}

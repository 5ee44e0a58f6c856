/*
 * Declares a set of WPF attached boolean properties that XAML or code can place on any
 * DependencyObject, each one a separate flag. Every property is registered with this class as
 * owner and a default of false, so an element that never had the flag set reads false. Each flag
 * has a static field holding the registration and a Get/Set pair that forwards to GetValue and
 * SetValue on the target object. No property has a change callback, so this class only stores
 * values; any visible effect comes from bindings, triggers or code that read them.
 */
using System.Windows;

namespace QuabeNor.Behavior
{
    /// <summary>
    /// Being static, the class cannot be instantiated; it exists only to own the registrations and
    /// host the accessor pairs. The registrations run in the static field initializers the first
    /// time the type is used.
    /// </summary>
    public static class AuthorizationsBehavior
    {
        /// <summary>
        /// RegisterAttached ties the string name to this owner type. The name must match the field
        /// name without its "Property" suffix and the Get/Set accessor names, because XAML resolves
        /// "AuthorizationsBehavior.AuthorizedAppMail" through those accessors. Registering the same
        /// name twice on one owner makes WPF throw, so names must stay unique in this class.
        /// </summary>
        public static readonly DependencyProperty AuthorizedAppMailProperty =
            DependencyProperty.RegisterAttached("AuthorizedAppMail", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        /// <summary>
        /// GetValue returns object; the cast to bool cannot fail because the property type is bool
        /// and the default is false. For an element never set, this returns false. A null dp throws
        /// NullReferenceException at the GetValue call.
        /// </summary>
        public static bool GetAuthorizedAppMail(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedAppMailProperty);
        /// <summary>
        /// SetValue stores a local value, which outranks style setters and the registered default.
        /// Because DependencyObject has thread affinity, calling this from a thread other than the
        /// object's own throws InvalidOperationException.
        /// </summary>
        public static void SetAuthorizedAppMail(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedAppMailProperty, value);


        /// <summary>
        /// Metadata carries only a default and no PropertyChangedCallback, so setting
        /// AuthorizedAppSharing runs no code here. Anything that must react has to observe the
        /// value through a binding, a trigger or a property-change subscription.
        /// </summary>
        public static readonly DependencyProperty AuthorizedAppSharingProperty =
            DependencyProperty.RegisterAttached("AuthorizedAppSharing", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        /// <summary>
        /// The parameter type is DependencyObject rather than UIElement, so the flag can be
        /// attached to any dependency object, including non-visual ones.
        /// </summary>
        public static bool GetAuthorizedAppSharing(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedAppSharingProperty);
        public static void SetAuthorizedAppSharing(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedAppSharingProperty, value);


        /// <summary>
        /// Plain PropertyMetadata, not FrameworkPropertyMetadata with the Inherits option, means
        /// values do not flow to child elements. Setting AuthorizedChat on a panel leaves its
        /// children reading false unless each child is set or bound.
        /// </summary>
        public static readonly DependencyProperty AuthorizedChatProperty =
            DependencyProperty.RegisterAttached("AuthorizedChat", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        /// <summary>
        /// ClearValue on AuthorizedChatProperty removes the local value, after which this getter
        /// falls back to the registered default of false.
        /// </summary>
        public static bool GetAuthorizedChat(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedChatProperty);
        public static void SetAuthorizedChat(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedChatProperty, value);


        /// <summary>
        /// Example: after SetAuthorizedContactFavorite(buttonA, true),
        /// GetAuthorizedContactFavorite(buttonA) returns true, while buttonB, never set, still
        /// returns false. Values are stored per object.
        /// </summary>
        public static readonly DependencyProperty AuthorizedContactFavoriteProperty =
            DependencyProperty.RegisterAttached("AuthorizedContactFavorite", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Reading the flag does not create or store any value on the object; an unset element
        /// keeps no local entry.
        /// </summary>
        public static bool GetAuthorizedContactFavorite(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedContactFavoriteProperty);
        public static void SetAuthorizedContactFavorite(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedContactFavoriteProperty, value);


        /// <summary>
        /// AuthorizedHotkeys and AuthorizedHotkeysExe are separate registrations. Setting one
        /// leaves the other unchanged, and this class enforces no relation between them.
        /// </summary>
        public static readonly DependencyProperty AuthorizedHotkeysProperty =
            DependencyProperty.RegisterAttached("AuthorizedHotkeys", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Getter for the AuthorizedHotkeys flag; like the others, it reads the effective value, so
        /// a style or template setter can supply true without any local value.
        /// </summary>
        public static bool GetAuthorizedHotkeys(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedHotkeysProperty);
        public static void SetAuthorizedHotkeys(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedHotkeysProperty, value);


        /// <summary>
        /// The registered name "AuthorizedHotkeysExe" must match its accessor names exactly, or
        /// XAML attribute syntax will fail to resolve the property.
        /// </summary>
        public static readonly DependencyProperty AuthorizedHotkeysExeProperty =
            DependencyProperty.RegisterAttached("AuthorizedHotkeysExe", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedHotkeysExe(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedHotkeysExeProperty);
        public static void SetAuthorizedHotkeysExe(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedHotkeysExeProperty, value);


        /// <summary>
        /// A Style Setter can target this field by writing
        /// Property="(AuthorizationsBehavior.AuthorizedIntegrateCallTo)", with the owner prefix and
        /// parentheses required for attached properties.
        /// </summary>
        public static readonly DependencyProperty AuthorizedIntegrateCallToProperty =
            DependencyProperty.RegisterAttached("AuthorizedIntegrateCallTo", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        /// <summary>
        /// When the value comes from a binding, this getter returns the binding's current result;
        /// if the binding cannot produce a value, the default of false applies.
        /// </summary>
        public static bool GetAuthorizedIntegrateCallTo(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedIntegrateCallToProperty);
        public static void SetAuthorizedIntegrateCallTo(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedIntegrateCallToProperty, value);


        /// <summary>
        /// A XAML string such as "True" or "False" is converted to bool by the standard bool type
        /// converter before SetValue is called.
        /// </summary>
        public static readonly DependencyProperty AuthorizedInterceptionProperty =
            DependencyProperty.RegisterAttached("AuthorizedInterception", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedInterception(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedInterceptionProperty);
        public static void SetAuthorizedInterception(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedInterceptionProperty, value);


        /// <summary>
        /// No ValidateValueCallback is given, so both bool values are accepted. Passing a non-bool
        /// object directly to SetValue with this field makes WPF throw ArgumentException.
        /// </summary>
        public static readonly DependencyProperty AuthorizedNoteProperty =
            DependencyProperty.RegisterAttached("AuthorizedNote", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedNote(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedNoteProperty);
        /// <summary>
        /// The bool parameter is boxed when passed to SetValue, which takes object.
        /// </summary>
        public static void SetAuthorizedNote(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedNoteProperty, value);


        /// <summary>
        /// The registered name "AuthorizedP2PAppSharing" keeps its capitalization, and XAML must
        /// use the same spelling because lookup is case-sensitive. The flag is independent of
        /// AuthorizedAppSharing.
        /// </summary>
        public static readonly DependencyProperty AuthorizedP2PAppSharingProperty =
            DependencyProperty.RegisterAttached("AuthorizedP2PAppSharing", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedP2PAppSharing(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedP2PAppSharingProperty);
        public static void SetAuthorizedP2PAppSharing(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedP2PAppSharingProperty, value);


        /// <summary>
        /// Every registration passes typeof(AuthorizationsBehavior) as owner, so all these flags
        /// share one XML namespace prefix in markup.
        /// </summary>
        public static readonly DependencyProperty AuthorizedPublicListProperty =
            DependencyProperty.RegisterAttached("AuthorizedPublicList", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedPublicList(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedPublicListProperty);
        public static void SetAuthorizedPublicList(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedPublicListProperty, value);


        /// <summary>
        /// Registration for the AuthorizedShareRulesGroup flag; it is independent of
        /// AuthorizedSimpleRules, and the class does not require either one to be set alongside the
        /// other.
        /// </summary>
        public static readonly DependencyProperty AuthorizedShareRulesGroupProperty =
            DependencyProperty.RegisterAttached("AuthorizedShareRulesGroup", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedShareRulesGroup(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedShareRulesGroupProperty);
        public static void SetAuthorizedShareRulesGroup(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedShareRulesGroupProperty, value);


        /// <summary>
        /// The AuthorizedSimpleRules flag follows the same pattern: default false, not inherited,
        /// no callback.
        /// </summary>
        public static readonly DependencyProperty AuthorizedSimpleRulesProperty =
            DependencyProperty.RegisterAttached("AuthorizedSimpleRules", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedSimpleRules(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedSimpleRulesProperty);
        public static void SetAuthorizedSimpleRules(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedSimpleRulesProperty, value);


        /// <summary>
        /// The registered name "AuthorizedSMS" is all uppercase after "Authorized", so XAML must
        /// write it that way.
        /// </summary>
        public static readonly DependencyProperty AuthorizedSMSProperty =
            DependencyProperty.RegisterAttached("AuthorizedSMS", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedSMS(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedSMSProperty);
        public static void SetAuthorizedSMS(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedSMSProperty, value);


        /// <summary>
        /// AuthorizedSupervision and AuthorizedSupervisionInformation are separate flags. Setting
        /// either one leaves the other at its own value, and there is no code here that derives one
        /// from the other.
        /// </summary>
        public static readonly DependencyProperty AuthorizedSupervisionProperty =
            DependencyProperty.RegisterAttached("AuthorizedSupervision", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedSupervision(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedSupervisionProperty);
        public static void SetAuthorizedSupervision(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedSupervisionProperty, value);


        /// <summary>
        /// Registration for the AuthorizedSupervisionInformation flag, stored independently of the
        /// AuthorizedSupervision flag.
        /// </summary>
        public static readonly DependencyProperty AuthorizedSupervisionInformationProperty =
            DependencyProperty.RegisterAttached("AuthorizedSupervisionInformation", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedSupervisionInformation(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedSupervisionInformationProperty);
        public static void SetAuthorizedSupervisionInformation(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedSupervisionInformationProperty, value);


        /// <summary>
        /// Declaration order in this class has no effect on behavior; each field is registered
        /// independently when the type initializes.
        /// </summary>
        public static readonly DependencyProperty AuthorizedAdvancedSearchProperty =
            DependencyProperty.RegisterAttached("AuthorizedAdvancedSearch", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedAdvancedSearch(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedAdvancedSearchProperty);
        public static void SetAuthorizedAdvancedSearch(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedAdvancedSearchProperty, value);


        /// <summary>
        /// Registration for the AuthorizedAutoStart flag; unset elements read false.
        /// </summary>
        public static readonly DependencyProperty AuthorizedAutoStartProperty =
            DependencyProperty.RegisterAttached("AuthorizedAutoStart", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedAutoStart(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedAutoStartProperty);
        public static void SetAuthorizedAutoStart(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedAutoStartProperty, value);


        /// <summary>
        /// Registration for the AuthorizedCalendarPresences flag; it is independent of
        /// AuthorizedCustomMessagePresences.
        /// </summary>
        public static readonly DependencyProperty AuthorizedCalendarPresencesProperty =
            DependencyProperty.RegisterAttached("AuthorizedCalendarPresences", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedCalendarPresences(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedCalendarPresencesProperty);
        public static void SetAuthorizedCalendarPresences(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedCalendarPresencesProperty, value);


        /// <summary>
        /// Registration for the AuthorizedCallControlInSidebar flag; like all the others, it stores
        /// a value but triggers nothing.
        /// </summary>
        public static readonly DependencyProperty AuthorizedCallControlInSidebarProperty =
            DependencyProperty.RegisterAttached("AuthorizedCallControlInSidebar", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedCallControlInSidebar(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedCallControlInSidebarProperty);
        public static void SetAuthorizedCallControlInSidebar(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedCallControlInSidebarProperty, value);


        public static readonly DependencyProperty AuthorizedChangeAvatarProperty =
            DependencyProperty.RegisterAttached("AuthorizedChangeAvatar", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedChangeAvatar(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedChangeAvatarProperty);
        public static void SetAuthorizedChangeAvatar(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedChangeAvatarProperty, value);


        /// <summary>
        /// The registered name uses the spelling "AuthorizedCreateProfil", and XAML and code must
        /// match it exactly.
        /// </summary>
        public static readonly DependencyProperty AuthorizedCreateProfilProperty =
            DependencyProperty.RegisterAttached("AuthorizedCreateProfil", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedCreateProfil(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedCreateProfilProperty);
        public static void SetAuthorizedCreateProfil(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedCreateProfilProperty, value);


        /// <summary>
        /// Registration for the AuthorizedCurrentDevice flag; it is per object and not inherited.
        /// </summary>
        public static readonly DependencyProperty AuthorizedCurrentDeviceProperty =
            DependencyProperty.RegisterAttached("AuthorizedCurrentDevice", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedCurrentDevice(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedCurrentDeviceProperty);
        public static void SetAuthorizedCurrentDevice(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedCurrentDeviceProperty, value);


        public static readonly DependencyProperty AuthorizedCustomMessagePresencesProperty =
            DependencyProperty.RegisterAttached("AuthorizedCustomMessagePresences", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedCustomMessagePresences(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedCustomMessagePresencesProperty);
        public static void SetAuthorizedCustomMessagePresences(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedCustomMessagePresencesProperty, value);


        /// <summary>
        /// The AuthorizedEmailNotification flag is independent of AuthorizedAppMail; setting one
        /// does not set the other.
        /// </summary>
        public static readonly DependencyProperty AuthorizedEmailNotificationProperty =
            DependencyProperty.RegisterAttached("AuthorizedEmailNotification", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedEmailNotification(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedEmailNotificationProperty);
        public static void SetAuthorizedEmailNotification(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedEmailNotificationProperty, value);


        /// <summary>
        /// The AuthorizedExternalChat flag is separate from AuthorizedChat and AuthorizedMultiChat;
        /// this class keeps no relation among them.
        /// </summary>
        public static readonly DependencyProperty AuthorizedExternalChatProperty =
            DependencyProperty.RegisterAttached("AuthorizedExternalChat", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedExternalChat(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedExternalChatProperty);
        public static void SetAuthorizedExternalChat(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedExternalChatProperty, value);


        /// <summary>
        /// AuthorizedForwardOrigin and its All, External and Internal variants are four separate
        /// flags. Setting AuthorizedForwardOriginAll to true does not change the other three; any
        /// "all implies each" rule would have to live in the code that reads them.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardOriginProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardOrigin", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardOrigin(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardOriginProperty);
        public static void SetAuthorizedForwardOrigin(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardOriginProperty, value);


        /// <summary>
        /// Registration for the AuthorizedForwardOriginAll flag, independent of the other
        /// ForwardOrigin flags.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardOriginAllProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardOriginAll", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardOriginAll(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardOriginAllProperty);
        public static void SetAuthorizedForwardOriginAll(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardOriginAllProperty, value);


        /// <summary>
        /// Registration for the AuthorizedForwardOriginExternal flag, independent of the other
        /// ForwardOrigin flags.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardOriginExternalProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardOriginExternal", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardOriginExternal(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardOriginExternalProperty);
        public static void SetAuthorizedForwardOriginExternal(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardOriginExternalProperty, value);


        /// <summary>
        /// Registration for the AuthorizedForwardOriginInternal flag, independent of the other
        /// ForwardOrigin flags.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardOriginInternalProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardOriginInternal", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardOriginInternal(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardOriginInternalProperty);
        public static void SetAuthorizedForwardOriginInternal(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardOriginInternalProperty, value);


        /// <summary>
        /// The AuthorizedForwardPresence Absent, Busy, Offline and Online flags are independent, so
        /// any combination, including all true or all false, can be stored.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardPresenceAbsentProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardPresenceAbsent", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardPresenceAbsent(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardPresenceAbsentProperty);
        public static void SetAuthorizedForwardPresenceAbsent(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardPresenceAbsentProperty, value);


        /// <summary>
        /// AuthorizedForwardPresenceBusy is a different registration from
        /// AuthorizedForwardTypeBusy, despite the shared word; binding to the wrong field reads the
        /// other flag.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardPresenceBusyProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardPresenceBusy", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardPresenceBusy(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardPresenceBusyProperty);
        public static void SetAuthorizedForwardPresenceBusy(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardPresenceBusyProperty, value);


        /// <summary>
        /// Registration for the AuthorizedForwardPresenceOffline flag, one of the four independent
        /// presence flags.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardPresenceOfflineProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardPresenceOffline", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardPresenceOffline(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardPresenceOfflineProperty);
        public static void SetAuthorizedForwardPresenceOffline(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardPresenceOfflineProperty, value);


        /// <summary>
        /// Registration for the AuthorizedForwardPresenceOnline flag, one of the four independent
        /// presence flags.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardPresenceOnlineProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardPresenceOnline", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardPresenceOnline(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardPresenceOnlineProperty);
        public static void SetAuthorizedForwardPresenceOnline(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardPresenceOnlineProperty, value);


        /// <summary>
        /// AuthorizedForwardTypeBusy, AuthorizedForwardTypeImmediat and AuthorizedForwardNoAnswer
        /// are separate flags; the third has no "Type" in its registered name.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardTypeBusyProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardTypeBusy", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardTypeBusy(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardTypeBusyProperty);
        public static void SetAuthorizedForwardTypeBusy(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardTypeBusyProperty, value);


        /// <summary>
        /// The registered name keeps the spelling "AuthorizedForwardTypeImmediat", and any XAML
        /// reference must use the same characters.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardTypeImmediatProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardTypeImmediat", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardTypeImmediat(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardTypeImmediatProperty);
        public static void SetAuthorizedForwardTypeImmediat(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardTypeImmediatProperty, value);


        /// <summary>
        /// Registration for the AuthorizedForwardNoAnswer flag; unlike its neighbours, its name has
        /// no "Type" segment.
        /// </summary>
        public static readonly DependencyProperty AuthorizedForwardNoAnswerProperty =
            DependencyProperty.RegisterAttached("AuthorizedForwardNoAnswer", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedForwardNoAnswer(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedForwardNoAnswerProperty);
        public static void SetAuthorizedForwardNoAnswer(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedForwardNoAnswerProperty, value);


        /// <summary>
        /// Registration for the AuthorizedInfocard flag; it is per object and defaults to false.
        /// </summary>
        public static readonly DependencyProperty AuthorizedInfocardProperty =
            DependencyProperty.RegisterAttached("AuthorizedInfocard", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedInfocard(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedInfocardProperty);
        public static void SetAuthorizedInfocard(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedInfocardProperty, value);


        /// <summary>
        /// Registration for the AuthorizedMultiChat flag, independent of AuthorizedChat.
        /// </summary>
        public static readonly DependencyProperty AuthorizedMultiChatProperty =
            DependencyProperty.RegisterAttached("AuthorizedMultiChat", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedMultiChat(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedMultiChatProperty);
        public static void SetAuthorizedMultiChat(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedMultiChatProperty, value);


        /// <summary>
        /// The AuthorizedPhoneSupervisionPresence flag is separate from AuthorizedSupervision and
        /// AuthorizedSupervisionInformation.
        /// </summary>
        public static readonly DependencyProperty AuthorizedPhoneSupervisionPresenceProperty =
            DependencyProperty.RegisterAttached("AuthorizedPhoneSupervisionPresence", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedPhoneSupervisionPresence(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedPhoneSupervisionPresenceProperty);
        public static void SetAuthorizedPhoneSupervisionPresence(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedPhoneSupervisionPresenceProperty, value);


        /// <summary>
        /// Registration for the AuthorizedRulesDisplayNumber flag, independent of the other Rules
        /// flags.
        /// </summary>
        public static readonly DependencyProperty AuthorizedRulesDisplayNumberProperty =
            DependencyProperty.RegisterAttached("AuthorizedRulesDisplayNumber", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedRulesDisplayNumber(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedRulesDisplayNumberProperty);
        public static void SetAuthorizedRulesDisplayNumber(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedRulesDisplayNumberProperty, value);


        /// <summary>
        /// AuthorizedSaveChat is the final flag here and follows the same pattern: default false,
        /// no inheritance, no callback, and accessor names that match the registered string.
        /// </summary>
        public static readonly DependencyProperty AuthorizedSaveChatProperty =
            DependencyProperty.RegisterAttached("AuthorizedSaveChat", typeof(bool), typeof(AuthorizationsBehavior), new PropertyMetadata(false));

        public static bool GetAuthorizedSaveChat(DependencyObject dp)
            => (bool)dp.GetValue(AuthorizedSaveChatProperty);
        /// <summary>
        /// Like every setter here, this one writes a local value on dp, which a later style change
        /// will not override until ClearValue is called.
        /// </summary>
        public static void SetAuthorizedSaveChat(DependencyObject dp, bool value)
            => dp.SetValue(AuthorizedSaveChatProperty, value);
    }
}

/*
 * Gathers the settings an alerter window needs when a call event is shown. The constructor copies
 * the server name, token, user template, display size, screen placement and call color from the
 * shared locator objects at that moment, so later changes to parameters do not reach an existing
 * instance. Call-specific fields such as the conversation id, state, speaker, contacts and colors
 * stay settable and are filled in afterwards by the caller. Clone gives a shallow copy that can be
 * reused with different call data.
 */
using System;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using RaldaNo;
using TWS_Localizing;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;

namespace DaldaLia.ViewModels.Conversation
{
    public class CAlerterInformation : ViewModelBase, IAlerterInformation, ICloneable
    {
        #region IAlerterInformation properties
        public EAlerterCallType CallType { get; set; }
        public string Title { get; set; }
        public string CurrentServername { get; private set; }
        public string CurrentTokenGuid { get; private set; }
        public bool IsLastNameFirst { get; private set; }
        public string AlerterTemplate { get; private set; }
        public string AlerterMode { get; private set; }
        public string Content { get; private set; }
        public string AlerterUrl { get; private set; }
        public double Height { get; private set; }
        public double Width { get; private set; }
        public EScreenDisplay ScreenDisplay { get; private set; }
        public EScreenPosition ScreenPosition { get; private set; }
        public CUser OwnerUser { get; private set; }
        public string CcoId { get; set; }
        public ECCoState CcoState { get; set; }
        public ECCoType CcoType { get; set; }
        public IContact Speaker { get; set; }
        public string ConnectionId { get; set; }
        public IContact LastSpeaker { get; set; }
        public object Connection { get; set; }
        public string DisplayButtons { get; set; }
        public object UserData { get; set; }
        public string CurrentColor { get; set; }
        public string BackgroundColor { get; set; }
        public CContactExt Contact { get; set; }
        public CContactExt[] Contacts { get; set; }

        #endregion

        #region constructor
        public CAlerterInformation(EAlerterCallType callType)
        {
            // Service info
            CallType = callType;
            // The locator's Main.MyUser, its Token and the Parameters entries are all dereferenced
            // in this constructor, so they have to be loaded before any instance is built.
            CurrentServername = ViewModelLocator.Instance.Main.MyUser.CurrentServerName;
            // A missing IsLastNameFirst parameter yields null through the null-conditional
            // operator, and the coalesce turns that into false.
            IsLastNameFirst = ViewModelLocator.Parameters.IsLastNameFirst?.TypedValue ?? false;

            // User info
            AlerterTemplate = ViewModelLocator.Instance.Main.MyUser.AlerterTemplate;
            // Users without the TWS_ALT authorization get the mode "NONE" whatever the AlerterMode
            // parameter says; only authorized users pick up the configured mode.
            AlerterMode = ViewModelLocator.CurrentUser.Authorizations.TWS_ALT ? ViewModelLocator.Parameters.AlerterMode.TypedValue : "NONE";
            // Content starts out as the same template text as AlerterTemplate, since both are read
            // from the current user.
            Content = ViewModelLocator.Instance.Main.MyUser.AlerterTemplate;
            AlerterUrl = ViewModelLocator.Parameters.AlerterUrl.TypedValue;
            Height = ViewModelLocator.Parameters.AlerterHeight.TypedValue;
            Width = ViewModelLocator.Parameters.AlerterWidth.TypedValue;
            CurrentTokenGuid = ViewModelLocator.Instance.Main.MyUser.Token.Guid;
            OwnerUser = ViewModelLocator.Instance.Main.MyUser;
            ScreenDisplay = ViewModelLocator.Parameters.ScreenDisplay.TypedValue;
            ScreenPosition = ViewModelLocator.Parameters.ScreenPosition.TypedValue;
            CurrentColor = ViewModelLocator.Parameters.DeliveredCallColor.TypedValue;
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies values and references only. The clone shares OwnerUser, Speaker,
        /// Contact, the Contacts array, Connection and UserData with the original, so changing an
        /// object reached through them affects both, while reassigning a property on one copy does
        /// not affect the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

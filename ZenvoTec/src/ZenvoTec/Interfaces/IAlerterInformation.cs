using System;
using ZenvoTec.Enums;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Parameters send to alerter module
    /// </summary>
    public interface IAlerterInformation
    {
        /// <summary>
        /// Type of call : Incomming call, incomming SMS or Visio call
        /// </summary>
        EAlerterCallType CallType { get; set; }

        /// <summary>
        /// Title of the alerter windows
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// The current server name
        /// </summary>
        string CurrentServername { get; }

        /// <summary>
        /// The current token guid
        /// </summary>
        string CurrentTokenGuid { get; }

        /// <summary>
        /// Boolean to display lastname first
        /// </summary>
        bool IsLastNameFirst { get; }

        /// <summary>
        /// The alerter template name
        /// </summary>
        string AlerterTemplate { get; }

        /// <summary>
        /// The alerter mode
        /// </summary>
        string AlerterMode { get; }

        /// <summary>
        /// The complementary message to be displayed
        /// </summary>
        string Content { get; }

        /// <summary>
        /// The alerter url where to redirect after clicked on it
        /// </summary>
        string AlerterUrl { get; }

        /// <summary>
        /// The Height of the alerter rectangle
        /// </summary>
        double Height { get; }

        /// <summary>
        /// The Width of the alerter rectangle
        /// </summary>
        double Width { get; }

        /// <summary>
        /// How the alerter is displayed
        /// </summary>
        EScreenDisplay ScreenDisplay { get; }

        /// <summary>
        /// Where the alerter will be positioned
        /// </summary>
        EScreenPosition ScreenPosition { get; }

        /// <summary>
        /// Return the user owner of the module
        /// </summary>
        CUser OwnerUser { get; }

        /// <summary>
        /// Get or set the CoId
        /// </summary>
        string CcoId { get; set; }

        /// <summary>
        /// Get or set the State of call
        /// </summary>
        RaldaNo.ECCoState CcoState { get; set; }

        /// <summary>
        /// Get or set the type of call
        /// </summary>
        RaldaNo.ECCoType CcoType { get; set; }

        /// <summary>
        /// Get or set the connection Id
        /// </summary>
        string ConnectionId { get; set; }

        /// <summary>
        /// Get or set the contact
        /// </summary>
        CContactExt Contact { get; set; }

        /// <summary>
        /// Contact table association
        /// </summary>
        CContactExt[] Contacts { get; set; }

        /// <summary>
        /// Get or set speaker contact
        /// </summary>
        IContact Speaker { get; set; }

        /// <summary>
        /// Get or set last speaker contact
        /// </summary>
        IContact LastSpeaker { get; set; }

        /// <summary>
        /// Connection to Akio or SIP
        /// </summary>
        object Connection { get; set; }

        /// <summary>
        /// Semi colon separated list of buttons to enable
        /// </summary>
        string DisplayButtons { get; set; }

        /// <summary>
        /// Color of caption text balloon
        /// </summary>
        string CurrentColor { get; set; }

        /// <summary>
        /// Color of background text balloon
        /// </summary>
        string BackgroundColor { get; set; }

        /// <summary>
        /// UserData is an opaque parameter that will be apply on the end of call
        /// </summary>
        object UserData { get; set; }
    }
}

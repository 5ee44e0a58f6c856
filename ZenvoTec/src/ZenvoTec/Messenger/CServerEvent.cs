namespace ZenvoTec.Messenger
{
    using Telvirex.TWS.GenericClass;

    using GalaSoft.MvvmLight;

    using RaldaNo;

    /// <summary>
    /// Classe contenant la description de l'évènement émanant du serveur
    /// </summary>
    public class CServerEvent
    {
        #region Propriétés

        /// <summary>
        ///    Obtient ou définit le message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///    Obtient ou définit la raison
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Gets or sets the user unique identifier.
        /// </summary>
        /// <value>
        /// The user unique identifier.
        /// </value>
        public string UserGuid { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value></value>
        public string Number { get; set; }

        /// <summary>
        /// Gets or sets the type of the event.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public string EventType { get; set; }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Initializes a new instance of the <see cref="CServerEvent" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="eventType">Type of the event.</param>
        public CServerEvent(string message, string eventType)
        {
            // Reason, UserGuid and Number stay null on this path; only the message and the event
            // type are known when the event is built locally.
            Message = message;
            EventType = eventType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CServerEvent" /> class.
        /// </summary>
        /// <param name="genericServerEvent">The generic server event.</param>
        /// <param name="userGuid">The user unique identifier.</param>
        /// <param name="number">The number.</param>
        /// <param name="eventType">Type of the event.</param>
        public CServerEvent(CGenericServerEvent genericServerEvent, string userGuid, string number, string eventType)
        {
            // genericServerEvent must not be null: its message and reason fields are read
            // directly, so a null argument throws before any property is set.
            this.Message = genericServerEvent.message;
            this.Reason = genericServerEvent.reason;
            // The user and number come from the caller, not from the generic event, so the same
            // server payload can be attached to a different user or line.
            this.UserGuid = userGuid;
            this.Number = number;
            this.EventType = eventType;
        }
        #endregion
    }
}

namespace TWS_WebSvc
{
    /// <summary>
    /// Parameter names the user web service reads.
    /// TWS_GetAutoConnectInfos passes c_apiCategory and c_apiAuthenticationMethods to
    /// IParametersController.GetValue(parameterName, defaultValue, ...): they are the parameter the
    /// tokens controller checks at login ("AuthMethods") and the default it takes ("LDAP"), so the
    /// methods told to a client are those its login is held to. c_paramNameIsRejectBusyCalls is
    /// named after the constant.
    /// </summary>
    public static class CConstants
    {
        public const string c_apiCategory = "AuthMethods";
        public const string c_apiAuthenticationMethods = "LDAP";
        public const string c_paramNameIsRejectBusyCalls = "IsRejectBusyCalls";
    }

    /// <summary>
    /// The user parameter that makes FormatContactName put the last name first (default true),
    /// read in the default domain's folder, named after the constant.
    /// </summary>
    public static class CConstants2
    {
        public const string c_paramInverseNameDisplayCulture = "INVERSE_NAME_DISPLAY_CULTURE";
    }

    /// <summary>
    /// Class names of the message events the user web service sends to a user's clients.
    /// c_ActionUpdateParameter (parameters of the user changed; the event's text is the
    /// CMiniParameter[] as XML), in the style of the other message classes (CHANGE_CONTACT_PICTURE).
    /// </summary>
    public static class CUserAction
    {
        public const string c_ActionUpdateParameter = "UPDATE_PARAMETER";
    }
}

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Names of parameters read through IParametersController.GetValue.
    /// </summary>
    public static class EParameterKeys
    {
        /// <summary>The user's voice-mail box number (CGenericDevice.getMyvmNumber).</summary>
        public const string MAILBOX = "MAILBOX";
    }
}

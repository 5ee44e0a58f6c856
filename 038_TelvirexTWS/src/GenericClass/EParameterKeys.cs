namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Names of parameters read through IParametersController.GetValue. The stored name is not
    /// shown by the repository: chosen here.
    /// </summary>
    public static class EParameterKeys
    {
        /// <summary>The user's voice-mail box number (CGenericDevice.getMyvmNumber).</summary>
        public const string MAILBOX = "MAILBOX";
    }
}

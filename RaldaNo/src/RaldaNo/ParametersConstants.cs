namespace RaldaNo.Utilities
{
    /// <summary>
    /// Names of parameters read by the contacts controller (030 imports RaldaNo.Utilities for it).
    /// Each is its constant's name.
    /// </summary>
    public static class ParametersConstants
    {
        public const string Search_Private_Contacts_First = "Search_Private_Contacts_First";
    }
}

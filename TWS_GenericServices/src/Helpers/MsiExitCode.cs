using System.ComponentModel;

namespace Telvirex.TWS.Server.TWS_GenericServices.Helpers
{
    /// <summary>
    /// Exit codes of Windows Installer (msiexec) and of the setup scripts run through it, with the
    /// text the service logs for each (read through EnumExtensions.GetEnumDescription). A code
    /// not listed is logged as its number.
    /// </summary>
    public enum MsiExitCode
    {
        [Description("The action completed successfully.")]
        Success = 0,
        [Description("The data is invalid.")]
        InvalidData = 13,
        [Description("One of the parameters was invalid.")]
        InvalidParameter = 87,
        [Description("The operation was canceled by the user.")]
        Cancelled = 1223,
        [Description("The Windows Installer service could not be accessed.")]
        InstallServiceFailure = 1601,
        [Description("The user canceled the installation.")]
        InstallUserExit = 1602,
        [Description("A fatal error occurred during the installation.")]
        InstallFailure = 1603,
        [Description("The installation was suspended, incomplete.")]
        InstallSuspend = 1604,
        [Description("This action is only valid for products that are currently installed.")]
        UnknownProduct = 1605,
        [Description("The configuration data for this product is corrupt.")]
        BadConfiguration = 1610,
        [Description("The installation source for this product is not available.")]
        InstallSourceAbsent = 1612,
        [Description("Another installation is already in progress.")]
        InstallAlreadyRunning = 1618,
        [Description("The installation package could not be opened.")]
        InstallPackageOpenFailed = 1619,
        [Description("The installation package is not a valid Windows Installer package.")]
        InstallPackageInvalid = 1620,
        [Description("The installation package is not supported by this processor type.")]
        InstallPlatformUnsupported = 1633,
        [Description("Another version of this product is already installed.")]
        ProductVersion = 1638,
        [Description("Invalid command line argument.")]
        InvalidCommandLine = 1639,
        [Description("The installer has initiated a restart.")]
        SuccessRebootInitiated = 1641,
        [Description("A restart is required to complete the install.")]
        SuccessRebootRequired = 3010,
    }
}

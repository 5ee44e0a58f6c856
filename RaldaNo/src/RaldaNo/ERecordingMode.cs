/*
 * Recording modes are numbered 0 to 3, with ALL last at 3.
 */
namespace RaldaNo
{
    public enum ERecordingMode 
    {
        DAT,
        INT,
        IP,
        ALL
    }
}

/*
 * Two server commands: VoStart is 0 and VoStop is 1.
 */
namespace RaldaNo
{
    public enum TWS_ServerCommand
    {
        VoStart,
        VoStop
    }
}

/*
 * Declares one fixed GUID text constant for use elsewhere in the program.
 */
namespace RaldaNo
{
    public class CGlobalConstante
    {
        public const string unkownUserGuig = "98D3DCAB-2155-4ad9-88BA-97328ED70B74";
    }
}

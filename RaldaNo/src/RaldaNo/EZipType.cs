/*
 * Compression formats: ZIP is 0 and the default, and GZIP is 1.
 */
namespace RaldaNo
{
    public enum EZipType
    {
        ZIP,
        GZIP
    }
}

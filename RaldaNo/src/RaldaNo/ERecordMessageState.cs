/*
 * Two record message states: done is 0 and deleted is 1.
 */
namespace RaldaNo
{
    public enum ERecordMessageState
    {
        done,
        deleted
    }
}

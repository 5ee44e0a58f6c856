/*
 * Picture size choices, from no photo up to huge, in ascending order.
 */
namespace QuabeNor.Contacts
{
    public enum EDisplayPictureSize
    {
        NoPhoto,
        Smaller,
        Small,
        Normal,
        Big,
        Bigger,
        Huge
    }
}

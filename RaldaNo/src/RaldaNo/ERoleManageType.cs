/*
 * Create, Read, Update and Delete are numbered 0 to 3 in that order.
 */
namespace RaldaNo
{
    public enum ERoleManageType
    {
        Create,
        Read,
        Update,
        Delete
    }
}

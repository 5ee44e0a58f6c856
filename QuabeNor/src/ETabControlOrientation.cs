/*
 * Two layout orientations for a tab control, horizontal or vertical.
 */
namespace QuabeNor
{
    public enum ETabControlOrientation
    {
        Horizontal,
        Vertical
    }
}

/*
 * Gesture choice: a single left click or a double left click.
 */
namespace QuabeNor
{
    public enum EHyperlinkButtonGesture
    {
        LeftClick,
        LeftDoubleClick
    }
}

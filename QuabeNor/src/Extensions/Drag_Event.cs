/*
 * Four drag event kinds, numbered zero to three in declared order.
 */
namespace QuabeNor.Extensions
{
    public enum Drag_Event
    {
        NUMBER,
        SEARCH,
        ERROR,
        SELDAREX
    }
}

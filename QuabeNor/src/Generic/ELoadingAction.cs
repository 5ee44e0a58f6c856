namespace ZenvoTec.Generic
{
    /// <summary>
    /// Which rows a list asks its CommandLoadingRow for (MyListBox): the first rows when it loads,
    /// older rows when scrolled to the top, more rows when scrolled to the bottom.
    /// </summary>
    public enum ELoadingAction
    {
        First,
        Up,
        Down
    }
}

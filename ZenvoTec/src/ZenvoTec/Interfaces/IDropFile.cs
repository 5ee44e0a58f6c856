/*
 * Dropped file with full path and a selectable flag; disposable, so callers dispose it.
 */
using System;

namespace ZenvoTec.Interfaces
{
    public interface IDropFile : IDisposable
    {
        string FullFilename { get; set; }

        bool IsSelectable { get; set; }
    }
}

/*
 * Pairs a CFile with an integer Id that can be read and set.
 */
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    public interface IFile
    {
        int Id { get; set; }

        CFile File { get; set; }
    }
}

/*
 * Blending contract with a mode flag and two Update overloads, one taking a background colour.
 */
using System.Windows.Media;

namespace QuabeNor.Theme.Intefaces
{
    public interface IBlending
    {
        bool BlendingMode { get; set; }
        void Update();
        void Update(Color backgroundColor);
    }
}

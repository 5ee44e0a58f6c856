/*
 * Returns an estimated height for the width that is available.
 */
namespace ZenvoTec.Interfaces
{
    public interface IHeightMeasurer
    {
        double GetEstimatedHeight(double availableWidth);
    }
}

/*
 * Declares one parameterless update operation that reports its outcome as a boolean.
 */
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface ICloudUpdate
    {
        bool Update();
    }
}

/*
 * Declares export of one call history, with an optional extra object defaulting to null.
 */
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IGenericExportCallLog
    {
        void Export(CCallHistory callHistory, object genericElement = null);
    }
}

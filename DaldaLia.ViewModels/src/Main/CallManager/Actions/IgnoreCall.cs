using Telvirex.TWS.GenericClass;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// IgnoreCall
    /// </summary>
    internal class IgnoreCall : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IgnoreCall(string value) : base(value)
        {
        }
    }
}

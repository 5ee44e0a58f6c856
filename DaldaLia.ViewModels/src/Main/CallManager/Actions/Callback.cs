
/*
 * Named action that overrides nothing, so every Go call throws.
 */
namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class Callback : CActionCall
    {
        public Callback(string value) : base(value)
        {
        }
    }
}


/*
 * Named action with no overrides; each Go overload throws NotImplementedException.
 */
namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class AnswerWithVideo : CActionCall
    {
        public AnswerWithVideo(string value) : base(value)
        {
        }
    }
}

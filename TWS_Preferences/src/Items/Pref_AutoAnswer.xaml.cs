/*
 * Before building the view, divides the auto-answer delay parameter by 1000 when it exceeds 0x1f4,
 * so a stored 3000 becomes 3.
 */
using DaldaLia;

namespace TWS_Preferences.Items
{
    public partial class Pref_AutoAnswer
    {
        public Pref_AutoAnswer()
        {
            if (ViewModelLocator.Parameters.Plugin_AutoAnswerDelay.TypedValue > 0x1f4)
            {
                ViewModelLocator.Parameters.Plugin_AutoAnswerDelay.TypedValue /= 1000;
            }
            InitializeComponent();
        }
    }
}

/*
 * Builds the ordered list of callback options: six delays from 5 to 120 minutes followed by a
 * cancel entry, with an optional leading entry flagged as available. Each option carries a
 * localized label and a Time in minutes, while the cancel and available entries keep Time at its
 * default of 0.
 */
using System.Collections.Generic;

namespace TWS_Notification
{
    public class CCallBackChoice
    {
        public string ChoiceName { get; set; }

        public int Time { get; set; }

        public bool isAvailable { get; set; }

        public static List<CCallBackChoice> GetChoices(bool canCallBackByPresence)
        {
            // isAvailable is set only here, which tells this entry apart from Cancel, since both
            // have Time 0.
            CCallBackChoice Available = new CCallBackChoice { ChoiceName = TWS_Localizing.Languages.Language.AvailableSoon, isAvailable = true };
            CCallBackChoice Cancel = new CCallBackChoice { ChoiceName = TWS_Localizing.Languages.Language.Cancel };

            CCallBackChoice choice5 = new CCallBackChoice { ChoiceName = "5 " + TWS_Localizing.Languages.Language.Minutes, Time = 5 };
            CCallBackChoice choice10 = new CCallBackChoice { ChoiceName = "10 " + TWS_Localizing.Languages.Language.Minutes, Time = 10 };
            CCallBackChoice choice15 = new CCallBackChoice { ChoiceName = "15 " + TWS_Localizing.Languages.Language.Minutes, Time = 15 };
            CCallBackChoice choice30 = new CCallBackChoice { ChoiceName = "30 " + TWS_Localizing.Languages.Language.Minutes, Time = 30 };
            // Hour entries store Time in minutes, so one hour is 60 and two hours are 120.
            CCallBackChoice choice1h = new CCallBackChoice { ChoiceName = "1 " + TWS_Localizing.Languages.Language.Hour, Time = 60 };
            CCallBackChoice choice2h = new CCallBackChoice { ChoiceName = "2 " + TWS_Localizing.Languages.Language.Hours, Time = 120 };

            List<CCallBackChoice> List = new List<CCallBackChoice>
            {
                choice5, choice10, choice15, choice30, choice1h, choice2h,
                Cancel
            };
            // With presence callbacks allowed the list grows from seven to eight entries, the
            // available entry goes first, and Cancel stays last.
            if (canCallBackByPresence)
            {
                List.Insert(0, Available);
            }
            return List;
        }
    }
}

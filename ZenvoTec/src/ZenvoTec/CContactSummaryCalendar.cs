/*
 * Plain IContactSummary record: settable summary text, payload object, command and search value,
 * none raising change notifications.
 */
using System.Windows.Input;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CContactSummaryCalendar : IContactSummary
    {
        public string Summary { get; set; }

        public object Data { get; set; }

        public ICommand CommandAction { get; set; }

        public string SearchValue { get; set; }
    }
}

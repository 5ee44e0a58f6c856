using System.Windows.Input;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// List directory to construct the summary autocompletion
    /// </summary>
    public interface IContactSummary
    {
        /// <summary>
        /// The display text
        /// </summary>
        string Summary { get; set; }

        /// <summary>
        /// The data value
        /// </summary>
        object Data { get; set; }

        /// <summary>
        /// The SearchValue value which can be what user type in search textbox
        /// </summary>
        string SearchValue { get; set; }

        /// <summary>
        /// The command when user select this element
        /// </summary>
        ICommand CommandAction { get; }
    }
}

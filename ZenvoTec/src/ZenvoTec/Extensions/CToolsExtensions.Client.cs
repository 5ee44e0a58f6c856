using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telvirex.TWS.GenericClass;
using ZenvoTec.Enums;

namespace ZenvoTec.Extensions
{
    /// <summary>
    /// Helpers the client controls (QuabeNor, DraviDex) call: text split and digit checks, and the
    /// call action run when a call is dropped on a number.
    /// </summary>
    public static partial class CToolsExtensions
    {
        /// <summary>
        /// The text cut into pieces of partLength characters (the last one may be shorter).
        /// </summary>
        public static IEnumerable<string> SplitInParts(this string text, int partLength)
        {
            for (int i = 0; i < text.Length; i += partLength)
            {
                yield return text.Substring(i, System.Math.Min(partLength, text.Length - i));
            }
        }

        /// <summary>
        /// True when the text holds at least minimumDigits digits.
        /// </summary>
        public static bool ContainsNumber(this string text, int minimumDigits)
        {
            return !string.IsNullOrEmpty(text) && text.Count(char.IsDigit) >= minimumDigits;
        }

        /// <summary>
        /// A call dropped on a number: it is transferred there.
        /// </summary>
        public static void DropActionCall(this CGenericConnection connection, ICommand commandActionCall, string number)
        {
            executeActionCall(commandActionCall, new CActionCallParameter { ActionCall = EActionCall.SingleStepTransfer, GenericConnection = connection, Number = number });
        }

        /// <summary>
        /// A call waiting in a queue dropped on a number: it is diverted from the queue there.
        /// </summary>
        public static void DropActionCall(this CGenericQueueConnection queueConnection, ICommand commandActionCall, string number)
        {
            executeActionCall(commandActionCall, new CActionCallParameter { ActionCall = EActionCall.DivertCallFromQueue, GenericConnection = queueConnection, Number = number });
        }

        private static void executeActionCall(ICommand commandActionCall, CActionCallParameter parameter)
        {
            if (commandActionCall != null && commandActionCall.CanExecute(parameter))
            {
                commandActionCall.Execute(parameter);
            }
        }
    }
}

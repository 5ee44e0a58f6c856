/*
 * Carries a message's identifier, text and type, all as strings.
 */
namespace ZenvoTec
{
    public class CSyncMyUIMessage
    {
        public string ID { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
    }
}

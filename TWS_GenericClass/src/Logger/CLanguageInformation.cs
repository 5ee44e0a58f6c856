using System.Collections.Generic;

namespace TWS_Logger
{
    /// <summary>
    /// Texts of the trace messages, by name, each after its name (ERR_X0_X1_X2_X3: a message with
    /// four arguments).
    /// </summary>
    public static class CLanguageInformation
    {
        public static readonly CLanguageResources Resources = new CLanguageResources();
    }

    public class CLanguageResources
    {
        private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>
        {
            { "ERR_X0_X1_X2_X3", "Error {0}: {1} ({2})\r\n{3}" },
        };

        /// <summary>The text of the name; an unknown name gives the name itself.</summary>
        public string GetString(string name)
        {
            string text;
            return m_texts.TryGetValue(name, out text) ? text : name;
        }
    }
}

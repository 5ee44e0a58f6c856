using System.Collections.Generic;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// The text resources CGenericConnection reads by name, each after its key name: the empty
    /// string and the single space, the display prefixes of a supervised call (whisper, bridge, barge, listen) and the
    /// trace texts, whose {n} places follow the arguments the callers pass. A key with no text
    /// gives the key itself.
    /// </summary>
    internal static class TextResources
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "EmptyString", "" },
            { "SimpleSpace", " " },
            { "Wisper", "Whisper: " },
            { "Bridge", "Bridge: " },
            { "Barge", "Barge: " },
            { "Listen", "Listen: " },
            { "TraceConnectionCreatedEmpty", "CGenericConnection: empty connection created" },
            { "TraceClick2CallConnectionCreation", "CGenericConnection: click-to-call connection created" },
            { "TraceExceptionInA", "CGenericConnection: exception in " },
            { "TraceExceptionIn", " for device {0}: {1}" },
            { "TraceExceptionInEvt", " for device {0}: {1}\nSource: {2}\nStack: {3}" },
            { "TraceInConnection", "CGenericConnection.setCurrentState" },
            { "TraceInConnectionGetSpeakerLength", "getSpeakersLength" },
            { "TraceInConnectionUpdateGenericUser", "CGenericConnection.updateGenericUser start for device {0}" },
            { "TraceInConnectionUpdateGenericUserNullDevice", "CGenericConnection.updateGenericUser: no speaker for device {0}" },
            { "TraceInConnectionUpdateGenericUserEnd", "CGenericConnection.updateGenericUser end for device {0}" },
            { "TraceInConnectionUpdateGenericUserExeption", "updateGenericUser" },
            { "TraceInConnectionSetSpeaker", "CGenericConnection.setSpeaker" },
            { "TraceInConnectionSetSpeakerException", "setSpeaker" },
            { "TraceInConnectionRemoveSpeakerException", "removeSpeaker" },
            { "TraceInConnectionUpdateSpeakerCallLog", "CGenericConnection.updateSpeakerCallLog" },
        };

        internal static string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}

using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// A call recording, as the audio service's client contract (001 DradaTor.IAudioService) names
    /// it: the result of TWS_ConvertRecordFile and a known type of its media calls. No server
    /// operation returns it and no caller reads a member, so it carries none.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRecord
    {
    }
}

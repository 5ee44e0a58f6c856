/*
 * Request with no parameters; its Command is the mixed-case string ClearConnectionActive, which
 * matches the class name rather than the uppercase style of most commands here.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class ClearConnectionActive : ModuleCommand
    {
        public ClearConnectionActive()
        {
            Module = "PHONE_MODULE";
            Command = "ClearConnectionActive";
        }
    }
}

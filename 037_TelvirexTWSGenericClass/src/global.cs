using Telvirex.TWS.Context;
using Telvirex.TWS.DBEntities;
using Telvirex.TWS.DBEntities.ViewEntities;
using Telvirex.TWS.DBStatement;
using Telvirex.TWS.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Dynamic;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Takes no arguments, so handlers learn only that the update finished, not its result.
    /// </summary>
    public delegate void updateUserInfoCompletedEvent();
}

/*
 * Imports shared namespaces and declares updateUserInfoCompletedEvent, a delegate type taking no
 * arguments and returning nothing.
 */
using TWS_Context;
using DorsaLix;
using RaldaNo;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Dynamic;

namespace Telvirex.TWS.GenericClass
{
    public delegate void updateUserInfoCompletedEvent();
}

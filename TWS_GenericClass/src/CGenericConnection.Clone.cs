using System;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericConnection
    {
        /// <summary>
        /// A shallow copy (the client's conversations keep their own copy of the connection).
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

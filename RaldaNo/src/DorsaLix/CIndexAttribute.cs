using System;

namespace DorsaLix {
    /// <summary>
    /// Allow to ease index definition for properties
    /// </summary>
    [Obsolete("DO NOT USE. NOT IMPLEMENTED. Set your indexes in CDatabaseMongo.ensureIndexes()")]
    [AttributeUsage(AttributeTargets.Property)]
    public class CIndexAttribute : Attribute {
    }
}

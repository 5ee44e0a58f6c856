/*
 * Supplies MongoDB ids as lowercase guid strings, reusing a document's own Guid property when it
 * already holds a value.
 */
using MongoDB.Bson.Serialization;
using System;

namespace DorsaLix
{
    public class CGuidGenerator : IIdGenerator
    {
        /// <summary>
        /// Looks up a property named exactly Guid; if it holds a value that value is parsed and
        /// returned lowercased, so text that is not a valid guid throws FormatException. Otherwise
        /// a fresh Guid is used.
        /// </summary>
        public object GenerateId(object container, object document)
        {
            Guid id = Guid.NewGuid();
            if (document != null)
            {
                System.Reflection.PropertyInfo prop = document.GetType().GetProperty("Guid");
                if (prop != null)
                {
                    object val = prop.GetValue(document, null);
                    if (!IsEmpty(val))
                    {
                        id = new Guid(val.ToString());
                    }
                }
            }
            return id.ToString().ToLower();
        }

        /// <summary>
        /// Treats null, empty text and the text of Guid.Empty as no id; the driver generates an id
        /// only in that case.
        /// </summary>
        public bool IsEmpty(object id)
        {
            return id == null || id.ToString() == string.Empty || id.ToString() == Guid.Empty.ToString();
        }
    }
}

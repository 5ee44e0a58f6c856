// Stand-in for the outside Lotus Domino Java API as converted for .NET (namespaces lotus.domino,
// java.util and java.io), written from its callers (030 Lotus contacts and presence readers): the types and
// members they use. No Domino server can be had here, so opening a session throws a NotesException,
// which the callers catch and log.
using System.Collections.Generic;

namespace java.util
{
    /// <summary>
    /// The list type the Domino API returns item values in.
    /// </summary>
    public class Vector
    {
        private readonly List<object> _items = new List<object>();

        public Vector() { }
        public Vector(IEnumerable<object> items) { _items.AddRange(items); }

        public int size() { return _items.Count; }
        public object elementAt(int index) { return _items[index]; }
        public void addElement(object item) { _items.Add(item); }

        /// <summary>
        /// Java's form: "[a, b]".
        /// </summary>
        public string toString() { return "[" + string.Join(", ", _items) + "]"; }
        public override string ToString() { return toString(); }
    }
}

namespace java.io
{
    /// <summary>
    /// End of the stream reached (the session's connection closed).
    /// </summary>
    public class EOFException : System.IO.IOException
    {
        public EOFException(string message) : base(message) { }
    }
}

namespace lotus.domino
{
    using java.util;

    public class NotesException : System.Exception
    {
        public NotesException(int id, string text) : base(text) { this.id = id; this.text = text; }
        public readonly int id;
        public readonly string text;
        public string getMessage() { return Message; }
    }

    public static class NotesFactory
    {
        /// <summary>
        /// Opens a remote (DIIOP) session on host:port. No Domino server can be had here.
        /// </summary>
        public static Session createSession(string host, string user, string password)
        {
            throw new NotesException(4063, "Lotus Domino stand-in: no Domino server at " + host);
        }
    }

    public interface Base
    {
        void recycle();
    }

    public interface Session : Base
    {
        DbDirectory getDbDirectory(string server);
        Database getDatabase(string server, string db, bool createOnFail);
    }

    public interface DbDirectory : Base
    {
        string getName();
    }

    public interface Database : Base
    {
        bool isOpen();
        string getFileName();
        void setDelayUpdates(bool flag);
        View getView(string name);
        DocumentCollection search(string formula);
    }

    public interface View : Base
    {
        ViewNavigator createViewNav();
    }

    public interface ViewNavigator : Base
    {
        ViewEntry getFirstDocument();
        ViewEntry getNextDocument();
    }

    public interface ViewEntry : Base
    {
        Document getDocument();
    }

    public interface DocumentCollection : Base
    {
        int getCount();
        Document getFirstDocument();
        Document getNextDocument();
    }

    public interface Document : Base
    {
        Vector getItemValue(string name);
        bool hasItem(string name);
        string getUniversalID();
    }

    public interface DateTime : Base
    {
        string getGMTTime();
    }
}

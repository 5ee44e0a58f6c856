// Stand-in for the Outlook COM interop assembly (namespace Microsoft.Office.Interop.Outlook),
// written from its callers (030 Outlook contacts readers): the types and members they use. Outlook
// does not run here, so starting it throws a COMException, which the callers catch and log.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderInbox = 6
    }

    public class Application
    {
        public Application()
        {
            throw new COMException("Outlook interop stand-in: Outlook is not installed here");
        }

        public NameSpace Session { get; protected set; }

        public NameSpace GetNamespace(string type) { return Session; }
    }

    public interface NameSpace
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders folderType);
    }

    public interface Items : IEnumerable
    {
        int Count { get; }
    }

    public interface Folders : IEnumerable
    {
        int Count { get; }
    }

    public interface MAPIFolder
    {
        string Name { get; }
        Items Items { get; }
        Folders Folders { get; }
    }

    public interface Folder : MAPIFolder
    {
    }

    public interface ContactItem
    {
        string EntryID { get; }
        string FirstName { get; }
        string LastName { get; }
        string CompanyName { get; }
        string MobileTelephoneNumber { get; }
        string HomeTelephoneNumber { get; }
        string Home2TelephoneNumber { get; }
        string BusinessTelephoneNumber { get; }
        string Business2TelephoneNumber { get; }
        string AssistantTelephoneNumber { get; }
        string CompanyMainTelephoneNumber { get; }
        string Email1Address { get; }
        string Email2Address { get; }
        string Email3Address { get; }
        string BusinessAddress { get; }
        string HomeAddress { get; }
        string OtherAddress { get; }
        string WebPage { get; }
        string PersonalHomePage { get; }
    }
}

/*
 * Declares a holder for a queue of contact syncs (CSync), plus small private classes nested in
 * CContactsController. Most nested classes only carry captured values such as GUIDs, names or
 * keys. Others also expose one predicate that tests a contact, group, sync or presence entry
 * against those values. Because each predicate reads its fields when it runs, the fields must be
 * set before the predicate is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
  /// <summary>
  /// Pairs a FIFO queue of CContactsSync items with a thread reference; nothing in this class
  /// enqueues, dequeues or starts the thread.
  /// </summary>
  public class CSync
  {
    #region Private Variables
    #endregion
    #region Public Properties
    /// <summary>
    /// Created in the constructor, so it is never null after construction; the getter returns this
    /// same instance, and Queue&lt;T&gt; itself does no locking.
    /// </summary>
    private Queue<CContactsSync> _Syncs;
    public Queue<CContactsSync> Syncs 
    { 
      get 
      { 
        return _Syncs; 
      } 
    }
    /// <summary>
    /// Stays null until a caller assigns it through the setter.
    /// </summary>
    private Thread _SyncThread;
    public Thread SyncThread 
    { 
      get 
      { 
        return _SyncThread; 
      } 
      set
      {
        _SyncThread = value;
      }
    }
    #endregion
    #region Constructors

    public CSync():base()
    {
      _Syncs = new Queue<CContactsSync>();
    }

    #endregion
    #region Destructors
    #endregion
    #region Private Methods
    #endregion
    #region Public Methods
    #endregion
    #region Public Events
    #endregion  
  }
  public partial class CContactsController : IContactsController
  {
    private sealed class CustomLabelState
    {
      public CContactInfo Reference;

      /// <summary>
      /// True when the keys are equal (two nulls count as equal) or when ci.Key begins with
      /// Reference.Key. For example, a Reference.Key of "tel" matches "tel" and "tel2" but not
      /// "mtel". A null Reference.Key with a non-null ci.Key throws from StartsWith.
      /// </summary>
      internal bool MatchesKeyPrefix(CContactInfo ci)
      {
        return ci.Key == Reference.Key || ci.Key != null && ci.Key.StartsWith(Reference.Key);
      }
    }

    private sealed class ContactLookupState
    {
      public string Guid;
      public string[] Guids;
    }

    private sealed class ContactPersonalState
    {
      public CContact Contact;

      internal bool MatchesPerson(CPersonalContact pc)
      {
        // Uses ordinal string equality, so two null PersonGuid values count as a match.
        return pc.PersonGuid == Contact.PersonGuid;
      }
    }

    private sealed class ContactDetailsArgs
    {
      public string ContactGuid;
      public string DirectoryGuid;
      public string ServerName;
    }

    private sealed class ContactDetailsBatch
    {
      public string[] Guids;
      public ContactDetailsArgs Details;
    }

    private sealed class ContactPair
    {
      public string FirstGuid;
      public string SecondGuid;
    }

    private sealed class RawValueQuery
    {
      public string Attribute;
      public string Key;
      public string ExpectedValue;
      public CContactsController Controller;
    }

    private sealed class PhoneMatchState
    {
      public string ExpectedValue;
      public RawValueQuery Query;

      /// <summary>
      /// Normalizes the entry's RawValue through the controller, using the query's attribute,
      /// before comparing it. ExpectedValue must therefore already be in normalized form. The
      /// entry's RedList must also equal the decoded resource string; both conditions are required.
      /// </summary>
      internal bool MatchesRawValue(CContactInfo p)
      {
        return Query.Controller.NormalizeNumber(Query.Attribute, p.RawValue) == ExpectedValue && p.RedList == Crypto.Resources.NativeBridge.DecodeResourceString(1730);
      }
    }

    private sealed class GuidHolder
    {
      public string Guid;
    }

    private sealed class GroupGuidFilter
    {
      public string[] GuidList;

      internal bool IsInGuidList(CGroup u)
      {
        // Linear search through the array with LINQ Contains; a null GuidList throws.
        return GuidList.Contains(u.Guid);
      }
    }

    private sealed class GroupNameState
    {
      public string Name;
    }

    private sealed class GuidArrayHolder
    {
      public string[] Guids;
    }

    private sealed class AdminDomainScope
    {
      public string Value;
    }

    private sealed class DomainHolder
    {
      public string Guid;
    }

    private sealed class ContactScope
    {
      public string Identifier;
    }

    private sealed class ContactLookupState2
    {
      public string OwnerGuid;
    }

    private sealed class DirectoryQueryState
    {
      public string[] Guids;
    }

    private sealed class DirectoryIndexer
    {
      public string DirectoryGuid;
      public CContactsController Controller;

      /// <summary>
      /// Indexes the directory that belongs to the sync passed in, by its Directory.Guid.
      /// </summary>
      internal void IndexSyncDirectory(CContactsSync s)
      {
        Controller.IndexDirectory(s.Directory.Guid);
      }
    }

    private sealed class ServerOwnerSyncFilter
    {
      public string OwnerGuid;
      public Func<CContactsSync, bool> Filter;

      /// <summary>
      /// Requires both an Exchange server type and an owner equal to OwnerGuid; syncs of any other
      /// server type never match.
      /// </summary>
      internal bool IsOwnedServerSync(CContactsSync u)
      {
        return u.CollaborationInfos.ServerType == EServerType.Exchange && u.OwnerGuid == OwnerGuid;
      }
    }

    private sealed class DirectoryOwnerSyncFilter
    {
      public string DirectoryGuid;
      public string OwnerGuid;
      public Func<CContactsSync, bool> Filter;

      internal bool MatchesDirectoryOwner(CContactsSync u)
      {
        // Both the directory GUID and the owner GUID must match.
        return u.Directory.Guid == DirectoryGuid && u.OwnerGuid == OwnerGuid;
      }
    }

    private sealed class DomainSyncFilter
    {
      public string DomainGuid;

      internal bool MatchesDomain(CContactsSync s)
      {
        // Compares the domain GUID of the sync's directory; a null Directory throws.
        return s.Directory.DomainGuid == DomainGuid;
      }
    }

    private sealed class DirectoryHolder
    {
      public string Guid;
    }

    private sealed class ForeignOwnerFilter
    {
      public string ContactGuid;
      public string OwnerGuid;

      internal bool IsForeignOwned(CContact c)
      {
        // A contact whose owner is null or empty is never foreign. One counts as foreign only when
        // it has an owner that differs from OwnerGuid.
        return !string.IsNullOrEmpty(c.DirectoryInfos.OwnerGuid) && c.DirectoryInfos.OwnerGuid != OwnerGuid;
      }
    }

    private sealed class ForeignOwnerBatch
    {
      public string[] Guids;
      public ForeignOwnerFilter Filter;
    }

    private sealed class GuidSetHolder
    {
      public string Guid;
      public string[] Guids;
    }

    private sealed class PresenceFilterState
    {
      public EPresenceType Type;

      internal bool MatchesType(CPresenceInfo p)
      {
        // Plain enum equality against the stored Type.
        return p.Type == Type;
      }
    }

    private sealed class PresenceQueryState
    {
      public string Text;
    }

    private sealed class DirectoryContactsQuery
    {
      public string First;
      public string Second;
    }

    private sealed class PresenceTypeMatcher
    {
      public string Name;
      public CPresenceInfo Reference;

      internal bool MatchesPresenceType(CPresenceInfo p)
      {
        // Compares only against the reference entry's Type; Name plays no part in the match.
        return p.Type == Reference.Type;
      }
    }

    private sealed class DefaultPhoneState
    {
      public string Key;
      public string Value;
    }

    private sealed class TextHolder
    {
      public string Text;
    }

    private sealed class ServerTypeHolder
    {
      public string Guid;
      public EServerType ServerType;
    }

    private sealed class DirectoryPeopleQuery
    {
      public string FirstGuid;
      public string SecondGuid;
    }

    private sealed class FavoriteDeleteQuery
    {
      public string Id;
    }
  }
}

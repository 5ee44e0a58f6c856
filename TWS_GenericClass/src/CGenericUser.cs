/*
 * Extends CContact with the data used to show and compare a user on a connection: a connection
 * direction, a raw number copied into the public and internal numbers, an optional user-info name,
 * a display prefix and a red-list flag. The display properties are computed in their getters from
 * these fields and have empty setters. Equality and the == and != operators compare numbers,
 * direction, displays, names and company, then also require a matching person guid and guid unless
 * the last name is "Virtual" or "<Unknown>".
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using RaldaNo;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	[DataContract ()]
	[KnownType(typeof(CContact))]
	public class CGenericUser : CContact, IEquatable<CGenericUser>
	{
		[DataMember()]
		public EConnectionDirection m_connectionDirection;
		public bool m_needUpdate;
		[DataMember()]
		public bool m_IsRedList;
		public string m_PbxName;
		/// <summary>
		/// m_displayPrefix is prepended to every m_UserInfoDisplay result; a null prefix adds
		/// nothing to the concatenation.
		/// </summary>
		[NonSerialized]
		public string m_displayPrefix;
		private string p_rawUserNumber;
		[DataMember()]
		public string m_publicUserNumber;
		public string m_internalPublicUserNumber;	// if UseBLAImmediately, the internal dialed number is typically the primary call appearance.
													//   but the public number is the actual user number on the target phone.
		public string m_UserInfoNumber;
		public string m_UserInfoName;

		public string m_rawUserNumber
		{
			// Assigning a different value resets both m_publicUserNumber and
			// m_internalPublicUserNumber to it and sets m_needUpdate; assigning the same value
			// changes nothing.
			set
			{
				if(p_rawUserNumber != value)
				{
					p_rawUserNumber = value;
					m_publicUserNumber = m_internalPublicUserNumber = p_rawUserNumber;

					if(!string.IsNullOrWhiteSpace(p_rawUserNumber))
					{
						m_needUpdate = true;
					}
					else
					{
						m_needUpdate = true;
					}
				}
			}
			get { return p_rawUserNumber; }
		}

		[DataMember()]
		public string m_UserDisplay
		{
			set
			{
			}
			// Falls back to "Unassigned" when the public number is null or only whitespace, so "
			// " gives "Unassigned" and "1234" gives "1234".
			get
			{
				string szUserDisplay = string.Empty;

				// default to normal public user number
				szUserDisplay  = m_publicUserNumber;

				if(null == szUserDisplay || 0 == szUserDisplay.Trim().Length)
				{
					szUserDisplay = "Unassigned";
				}
				
				return szUserDisplay;
			}
		}

		[DataMember()]
		public string m_UserInfoDisplay
		{
			set
			{
			}
			// Uses m_UserInfoName unless it is null, blank or literally "Unassigned", otherwise
			// m_UserDisplay, then puts the prefix in front; with prefix "*", no name and no number
			// the result is "*Unassigned".
			get
			{
				string szUserInfoDisplay;
				if(	this.m_UserInfoName == null)
					szUserInfoDisplay  = this.m_UserDisplay;
				else
				{
					if(	this.m_UserInfoName.Trim() != string.Empty &&
						this.m_UserInfoName != "Unassigned" )
						szUserInfoDisplay  = this.m_UserInfoName;
					else
						szUserInfoDisplay  = this.m_UserDisplay;
				}

				if(szUserInfoDisplay.Trim().Length == 0)
				{
					szUserInfoDisplay = "Unassigned";
				}
				szUserInfoDisplay = m_displayPrefix + szUserInfoDisplay;

				return szUserInfoDisplay;
			}
		}
		
		public string m_UserInfoFullDisplay
		{
			set
			{
			}
			// Unlike m_UserInfoDisplay, only an exactly empty name falls back, so a whitespace
			// name is kept, and neither the "Unassigned" check nor the display prefix is applied.
			get
			{
				string szUserInfoDisplay;
				if(	this.m_UserInfoName == null)
					szUserInfoDisplay  = this.m_UserDisplay;
				else
				{
					if(	this.m_UserInfoName == string.Empty )
						szUserInfoDisplay  = this.m_UserDisplay;
					else
						szUserInfoDisplay  = this.m_UserInfoName + " (" + this.m_UserDisplay;
				}
				return szUserInfoDisplay;
			}
		}

		public CGenericUser():base()
		{
			m_needUpdate = true;
			m_IsRedList = false;
		}
	

		public CGenericUser(string domainGuid, EConnectionDirection connectionDirection, string rawUserNumber):base()
		{
			this.DomainGuid			= domainGuid;
			this.m_connectionDirection	= connectionDirection;
			this.m_rawUserNumber			= rawUserNumber;
			this.m_IsRedList			= false;

			// With a null number the m_rawUserNumber setter sees no change from the initial null,
			// so m_needUpdate stays false in this constructor.
			if (!String.IsNullOrEmpty(p_rawUserNumber))
			{
				this.m_needUpdate = true;
			}
		}

		#region IEquatable<UserInfo> Members in .Net 3.5

		bool IEquatable<CGenericUser>.Equals(CGenericUser other)
		{
			bool bUserInfoEqual = false;
			if(other == null)
			{
				return false;
			}

			// m_UserInfoDisplay includes m_displayPrefix, so two users that differ only in prefix
			// compare unequal.
			if(this.m_publicUserNumber == other.m_publicUserNumber &&
			   this.m_connectionDirection == other.m_connectionDirection &&
			   this.m_UserInfoDisplay == other.m_UserInfoDisplay &&
			   this.m_UserDisplay == other.m_UserDisplay &&
			   this.m_IsRedList == other.m_IsRedList &&
			   this.Firstname == other.Firstname &&
			   this.Lastname == other.Lastname &&
			   this.Company == other.Company)
			{

					bUserInfoEqual = true;	// our information is superficially equal

					if((this.PersonGuid == other.PersonGuid && this.Guid == other.Guid) ||
						("Virtual".Equals(this.Lastname) || "<Unknown>".Equals(this.Lastname)))
					{
						// If person guids are equal or we are named virtual or <unknown>, then we keep equality
					}
					else
						bUserInfoEqual = false;

			}
			return bUserInfoEqual;
		}

			public static bool operator==(CGenericUser user1, CGenericUser user2)
		{
			// If both are null, or both are same instance, return true.
			if ((object)user1 == null || (object)user2 == null)
				return System.Object.Equals(user1, user2);

			return ((IEquatable<CGenericUser>)user1).Equals(user2);
		}

		public static bool operator !=(CGenericUser user1, CGenericUser user2)
		{
			// If both are null, or both are same instance, return false.
			if ((object)user1 == null || (object)user2 == null)
				return !System.Object.Equals(user1, user2);

			return !((IEquatable<CGenericUser>)user1).Equals(user2);			
		}
		#endregion
	}
}

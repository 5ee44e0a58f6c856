/*
 * Turns one record from an external contact source into a CContact, driven by the field mapping
 * stored in a CDirectory, and picks the reader for each directory server type. FromDirectory
 * creates a reader and assigns Directory, which also loads the domain's dialing plan, so the
 * directory must be set before any field method runs. getCurrentContact is the central path: it
 * resolves the external key, looks up an existing contact, then fills each field through
 * getFieldValue. getFieldValue reads the source through the overridable getFieldRawValue and
 * rewrites values through the option codes a mapping carries after a '|'. Pictures are written
 * under the data folder and returned as URLs under the matching web prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Reflection;
using EvlaNex;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
	/// <summary>
	/// Base for the concrete readers: subclasses override getFieldRawValue to supply source values,
	/// and can override CountContacts and the templates; everything else here is shared mapping and
	/// lookup logic.
	/// </summary>
	public class CContactsReaderBase
	{
		/// <summary>
		/// Web path prefix for saved pictures; it must name the same folder as FILE_PICTURE_PREFIX,
		/// because a file saved there is returned to callers as this prefix plus the file name.
		/// </summary>
		protected String URL_PICTURE_PREFIX;
		/// <summary>
		/// Local folder for picture files, built in the constructor as DataPath + separator +
		/// "Pictures" + separator, with a trailing separator so a file name can be appended
		/// directly.
		/// </summary>
		protected String FILE_PICTURE_PREFIX;

		private String _sourceContactsOwnerGuid;
		private List<Object> _sourceContacts;

		/// <summary>
		/// Set only through the Directory property; nearly every method dereferences it, including
		/// _directory.Fields, without a null check.
		/// </summary>
		protected CDirectory _directory;
		protected CDialingPlan _dialingPlan;
		/// <summary>
		/// Cache for CompanyName; a null value means not looked up yet or not found, so a failed
		/// lookup is repeated on the next read.
		/// </summary>
		protected String _companyName;
		protected CResult _lastError;

		public CContactsReaderBase()
		{
			URL_PICTURE_PREFIX = "/Pictures/";
			// Built once from CContext.DataPath at construction, so a change to DataPath after
			// this point is not picked up by this reader.
			FILE_PICTURE_PREFIX = CContext.DataPath + Path.DirectorySeparatorChar.ToString() + "Pictures" + Path.DirectorySeparatorChar.ToString();
			_lastError = new CResult();
		}

		/// <summary>
		/// Log name of the reader: the runtime class name, the directory name and, when set, the
		/// owner guid, e.g. "CContactsReaderLdap_Staff_ab12". Empty while no directory is assigned.
		/// </summary>
		protected String filename
		{
			get
			{
				if (_directory != null)
				{
					String file = GetType().Name + "_" + _directory.Name;
					if (!String.IsNullOrWhiteSpace(_sourceContactsOwnerGuid))
						file += "_" + _sourceContactsOwnerGuid;
					return file;
				}
				return String.Empty;
			}
		}
		public String SourceContactsOwnerGuid
		{
			get
			{
				return _sourceContactsOwnerGuid;
			}
			set
			{
				_sourceContactsOwnerGuid = value;
			}
		}
		public List<Object> SourceContacts
		{
			get
			{
				return _sourceContacts;
			}
			set
			{
				_sourceContacts = value;
			}
		}
		/// <summary>
		/// Company shown for mailbox contacts with no mapped company field; resolved in two
		/// queries, directory domain to company guid, then company guid to name.
		/// </summary>
		protected String CompanyName
		{
			get
			{
				if (_companyName == null)
				{
					var domain = CContext.Database
						.Queryable<CDomain>()
						.Where(c => c.Guid == _directory.DomainGuid)
						.Select(c => c.CompanyGuid)
						.FirstOrDefault();
					if (domain != null)
					{
						_companyName = CContext.Database
							.Queryable<CCompany>()
							.Where(c => c.Guid == domain)
							.Select(c => c.Name)
							.FirstOrDefault();
					}
				}
				return _companyName;
			}
		}
		/// <summary>
		/// Write-only; assigning a non-null directory also loads the dialing plan of its domain,
		/// which getInternal and the number length checks need. Assigning null leaves the previous
		/// dialing plan in place.
		/// </summary>
		public CDirectory Directory
		{
			set
			{
				_directory = value;
				if (_directory != null)
				{
					_dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(_directory.DomainGuid, true);
				}
			}
		}
		/// <summary>
		/// Created in the constructor, so callers can read it without a null check.
		/// </summary>
		public CResult LastError
		{
			get
			{
				return _lastError;
			}
		}

		/// <summary>
		/// Collects the source field names used by the mapping, with any "|options" suffix removed,
		/// in a fixed order: names, company, picture, phones, emails, addresses, urls, customs,
		/// external and internal keys, username, then only the first device number. Empty mappings
		/// are skipped; duplicates are kept.
		/// </summary>
		protected List<String> GetFields()
		{
			List<String> fields = new List<String>();
			if (!String.IsNullOrEmpty(_directory.Fields.Firstname))
			{
				fields.Add(getFieldName(_directory.Fields.Firstname));
			}
			if (!String.IsNullOrEmpty(_directory.Fields.Lastname))
			{
				fields.Add(getFieldName(_directory.Fields.Lastname));
			}
			if (!String.IsNullOrEmpty(_directory.Fields.Company))
			{
				fields.Add(getFieldName(_directory.Fields.Company));
			}
			if (!String.IsNullOrEmpty(_directory.Fields.Picture))
			{
				fields.Add(getFieldName(_directory.Fields.Picture));
			}
			if (_directory.Fields.Phones != null)
			{
				foreach(var contactInfo in _directory.Fields.Phones)
				{
					if (!String.IsNullOrEmpty(contactInfo.Value))
						fields.Add(getFieldName(contactInfo.Value));
				}
			}
			if (_directory.Fields.Emails != null)
			{
				foreach (var contactInfo in _directory.Fields.Emails)
				{
					if (!String.IsNullOrEmpty(contactInfo.Value))
					{
						fields.Add(getFieldName(contactInfo.Value));
					}
				}
			}
			if (_directory.Fields.Addresses != null)
			{
				foreach (var contactInfo in _directory.Fields.Addresses)
				{
					if (!String.IsNullOrEmpty(contactInfo.Value))
						fields.Add(getFieldName(contactInfo.Value));
				}
			}
			if (_directory.Fields.Urls != null)
			{
				foreach (var contactInfo in _directory.Fields.Urls)
				{
					if (!String.IsNullOrEmpty(contactInfo.Value))
						fields.Add(getFieldName(contactInfo.Value));
				}
			}
			if (_directory.Fields.Customs != null)
			{
				foreach (var contactInfo in _directory.Fields.Customs)
				{
					if (!String.IsNullOrEmpty(contactInfo.Value))
						fields.Add(getFieldName(contactInfo.Value));
				}
			}
			if (_directory.Fields.DirectoryInfos != null)
			{
				if (!String.IsNullOrEmpty(_directory.Fields.DirectoryInfos.ExternalKey))
					fields.Add(getFieldName(_directory.Fields.DirectoryInfos.ExternalKey));
				if (_directory.Fields.DirectoryInfos.InternalKeys != null)
				{
					foreach (String key in _directory.Fields.DirectoryInfos.InternalKeys)
					{
						if (!String.IsNullOrEmpty(key))
						{
							fields.Add(getFieldName(key));
						}
					}
				}
			}
			if (_directory.Fields.UserInfos != null)
			{
				if (!String.IsNullOrEmpty(_directory.Fields.UserInfos.Username))
					fields.Add(getFieldName(_directory.Fields.UserInfos.Username));
			}
			if (_directory.Fields.Devices != null && _directory.Fields.Devices.Count > 0)
			{
				if (!String.IsNullOrEmpty(_directory.Fields.Devices[0].Number))
					fields.Add(getFieldName(_directory.Fields.Devices[0].Number));
			}
			return fields;
		}
		/// <summary>
		/// Mapping strings have the form "sourceName|options"; this returns the part before the
		/// first '|', e.g. "mobile|u,h" gives "mobile". Strings without '|' come back unchanged.
		/// </summary>
		protected String getFieldName(String field)
		{
			if (!String.IsNullOrEmpty(field) && field.Contains("|"))
				return field.Split('|')[0];
			return field;
		}
		/// <summary>
		/// Returns the part between the first and second '|', e.g. "u,h" for "mobile|u,h"; null
		/// when there is no '|'. Text after a second '|' is ignored.
		/// </summary>
		protected String getFieldOptions(String field)
		{
			if (!String.IsNullOrEmpty(field) && field.Contains("|"))
				return field.Split('|')[1];
			return null;
		}
		/// <summary>
		/// Hook that reads one source field for the contact being built; the base version yields
		/// null for every field, so all mapped values stay null until a subclass overrides it.
		/// currentContact may be null, as when the external key is read.
		/// </summary>
		protected virtual String getFieldRawValue(String fieldName, String fieldMap, CContact currentContact)
		{
			return null;
		}
		/// <summary>
		/// Returns the string "true" when the lowercased value is one of the listed markers, and
		/// "false" for anything else, null included; the result is stored as text on the contact
		/// info.
		/// </summary>
		protected String isRedList(String fieldValue)
		{
			String isRedList = "false";
			if (fieldValue != null)
			{
				fieldValue = fieldValue.ToLower();
				if (fieldValue == "red_list" || fieldValue == "confidential" || fieldValue == "private" || fieldValue == "false" || fieldValue == "non" || fieldValue == "0" || fieldValue == "none")
				{
					isRedList = "true";
				}
			}
			return isRedList;
		}
		/// <summary>
		/// Applies each comma-separated option in order, each one working on the previous result,
		/// and selects an action by the option's first character only. Nothing happens when there
		/// are no options or the value is null or empty. Example: options "l,m" on "dUPONT" gives
		/// "dupont" and then "Dupont". The 'a' and 'i' codes change only the ref type, not the
		/// value.
		/// </summary>
		protected String applyFieldOptions(String field, String fieldValue, ref EContactInfoType contactInfoType, Boolean label = false)
		{
			String fieldOptions = getFieldOptions(field);
			if (!String.IsNullOrEmpty(fieldOptions) && !String.IsNullOrEmpty(fieldValue))
			{
				String[] arrayFieldOptions = fieldOptions.Split(',');
				for (Int32 i = 0; i < arrayFieldOptions.Length; i++)
				{
					String fieldOption = arrayFieldOptions[i];
					switch (fieldOption.First())
					{
						case 'a':
							contactInfoType = EContactInfoType.Address;
							break;
						// Only an option starting with "L:" reaches this branch, and it replaces
						// the value with the text after the colon only when building a label; for
						// ordinary values it is a no-op.
						case 'L':
							if (fieldOption.ToLower().StartsWith("l:") && label)
								fieldValue = fieldOption.Substring(2);
							break;
						case 'h':
							fieldValue = CHelps.Md5Hash(fieldValue);
							break;
						case 'i':
							contactInfoType = EContactInfoType.Url;
							break;
						case 'l':
							fieldValue = fieldValue.ToLower();
							break;
						case 'm':
							// Capitalises the first letter and lowercases the rest, e.g. "jEAN"
							// becomes "Jean"; the value is non-empty here because of the check
							// above.
							fieldValue = fieldValue[0].ToString().ToUpper() + fieldValue.Substring(1).ToLower();
							break;
						case 'p':
							// The pattern is taken from the whole mapping string, not from this
							// option: every "[:" becomes a '§' separator and the string is cut
							// into at most three parts. Example: "tel|p[:+33{0}[:^0" becomes
							// ["tel|p", "+33{0}", "^0"], giving format "+33{0}" and condition
							// "^0".
							field = field.Replace("[:", "§");
							char[] delimiters = "§".ToCharArray();
							string[] arrayPattern = field.Split(delimiters, 3);
							string pattern = arrayPattern.Length > 1 ? arrayPattern[1] : null;
							string condition = arrayPattern.Length > 2 ? arrayPattern[2] : null;

							// With a condition, the format is applied only when the regex matches
							// the value, so "0612" becomes "+330612" while "612" stays as it is;
							// without a condition the format is always applied.
							if (condition != null)
							{
								var regEx = new Regex(condition);
								if (regEx.IsMatch(fieldValue))
									fieldValue = String.Format(pattern, fieldValue);

							}
							else if (pattern != null)
							{
								fieldValue = String.Format(pattern, fieldValue);
							}
							break;
						case 'u':
							fieldValue = fieldValue.ToUpper();
							break;
						default:
							break;
					}
				}
			}
			return fieldValue;
		}
		/// <summary>
		/// Convenience overload that discards the detected info type; label selects the label path,
		/// in which raw is ignored.
		/// </summary>
		protected String getFieldValue(String field, String fieldMap, CContact currentContact, Boolean raw = false, Boolean label = false)
		{
			EContactInfoType contactInfoType = EContactInfoType.None;
			if (!label)
				return getFieldValue(field, fieldMap, currentContact, ref contactInfoType, raw);
			else
				return getFieldValueForLabel(field, fieldMap, currentContact, ref contactInfoType);
		}
		/// <summary>
		/// Reads the raw source value by the mapping's field name and, unless raw is requested,
		/// passes it through the mapping's options. An empty mapping yields null, except the
		/// Company field of a mailbox directory, which falls back to the company of the directory's
		/// domain.
		/// </summary>
		protected String getFieldValue(String field, String fieldMap, CContact currentContact, ref EContactInfoType contactInfoType, Boolean raw = false)
		{
			String fieldValue = null;
			if (!String.IsNullOrEmpty(field))
			{
				String fieldName = getFieldName(field);
				fieldValue = getFieldRawValue(fieldName, fieldMap, currentContact);
				if (!raw)
					fieldValue = applyFieldOptions(field, fieldValue, ref contactInfoType);
			}
			else if (fieldMap == "Company" && _directory.Type == EDirectoryType.Mailboxes)
			{
				fieldValue = CompanyName;
			}
			return fieldValue;
		}
		/// <summary>
		/// Builds a label from the mapping's options applied to fieldMap itself rather than to a
		/// source value. An "L:Work" option gives "Work"; "L:{dept}" strips the braces and reads
		/// the source field "dept" instead. Without options the label is null; with options but no
		/// "L:" it is fieldMap after the other options, e.g. "Phones|Work".
		/// </summary>
		protected String getFieldValueForLabel(String field, String fieldMap, CContact currentContact, ref EContactInfoType contactInfoType)
		{
			String fieldValue = null;
			if (!String.IsNullOrEmpty(field))
			{
				String fieldName = getFieldName(field);
				if (!String.IsNullOrWhiteSpace(getFieldOptions(field)))
				{
					fieldValue = applyFieldOptions(field, fieldMap, ref contactInfoType, true);
					if (fieldValue.StartsWith("{") && fieldValue.EndsWith("}"))
					{
						fieldValue = fieldValue.Substring(0, fieldValue.Length - 1).Substring(1);
						fieldValue = getFieldRawValue(fieldValue, fieldMap, currentContact);
					}
				}
			}
			return fieldValue;
		}
		/// <summary>
		/// Walks a dotted path of public properties, e.g. "Address.City", and returns the final
		/// value as text. A segment that names no property is skipped and the walk continues from
		/// the current object; a null anywhere along the path gives null.
		/// </summary>
		protected String getObjectPropertyValue(object obj, String propertyName)
		{
			var props = propertyName.Split('.');
			object lOject = obj;
			foreach (String prop in props)
			{
				if (lOject == null)
					return null;
				var property = lOject.GetType().GetProperty(prop);
				if (property != null)
					lOject = property.GetValue(lOject, null);
			}
			if( lOject != null)
				return lOject.ToString();
			return null;
		}
		/// <summary>
		/// Same walk as getObjectPropertyValue, but over public fields instead of properties.
		/// </summary>
		protected String getObjectFieldValue(object obj, String fieldName)
		{
			var props = fieldName.Split('.');
			object lOject = obj;
			foreach (String prop in props)
			{
				if (lOject == null)
					return null;
				var property = lOject.GetType().GetField(prop);
				if (property != null)
					lOject = property.GetValue(lOject);
			}
			if (lOject != null)
				return lOject.ToString();
			return null;
		}
		/// <summary>
		/// Decodes the bytes as an image and re-encodes it as JPEG named after the contact guid.
		/// The returned URL carries the current UTC ticks as a query value, so each call yields a
		/// different URL for the same file. Null data or any failure gives null.
		/// </summary>
		public String GetPictureURL(Byte[] data, String guidContact)
		{
			try
			{
				if (data != null)
				{
					using (Image image = Image.FromStream(new MemoryStream(data)))
					{
						String filename = Path.Combine(FILE_PICTURE_PREFIX, guidContact + ".jpg");
						String url = URL_PICTURE_PREFIX + guidContact + ".jpg" + "?time=" + DateTime.UtcNow.Ticks;
						image.Save(filename, ImageFormat.Jpeg);
						return url;
					}
				}
			}
			catch (Exception ex)
			{
				// The local filename is scoped to the using block, so here the name refers to the
				// reader's log name property.
				CLogger.ErrorLog(filename, ex);
			}
			return null;
		}
		/// <summary>
		/// Downloads a picture for a contact, saved under the contact guid with the given
		/// extension, and returns its web path; anything that is not an absolute http or https URL
		/// gives null, and failures are logged with the URL and also give null.
		/// </summary>
		protected String downloadPicture(String guidContact, String url, String pictureExtension, Boolean useCredentials = false)
		{
			try
			{
				if (!isWebUrl(url))
					return null;
				String filename = FILE_PICTURE_PREFIX + guidContact + "." + pictureExtension;
				WebClient webClient = new WebClient();
				if (useCredentials)
				{
					String domain = null;
					String username = _directory.Username;
					String password = CHelps.Uncrypt(_directory.Password);
					if (username.Contains("\\"))
					{
						domain = username.Split('\\')[0];
						username = username.Split('\\')[1];
					}
					else if (username.Contains("@"))
					{
						domain = username.Split('@')[1];
						username = username.Split('@')[0];
					}
					if (String.IsNullOrWhiteSpace(domain))
						webClient.Credentials = new NetworkCredential(username, password);
					else
						webClient.Credentials = new NetworkCredential(username, password, domain);
				}
				webClient.DownloadFile(url, filename);
				return URL_PICTURE_PREFIX + guidContact + "." + pictureExtension + "?time=" + DateTime.UtcNow.Ticks;
			}
			catch (Exception e)
			{
				CLogger.Error(e + "\n" + url);
				return null;
			}
		}
		/// <summary>
		/// True only for absolute URLs with an http or https scheme; relative paths such as the
		/// local "/Pictures/" form, and other schemes, return false.
		/// </summary>
		private static Boolean isWebUrl(String url)
		{
			Uri uri;
			return Uri.TryCreate(url, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}
		/// <summary>
		/// The base version reports no count (null); subclasses that can count their source
		/// override it.
		/// </summary>
		public virtual int? CountContacts()
		{
			return null;
		}
		/// <summary>
		/// Builds the contact for the source record the subclass is currently positioned on. An
		/// existing stored contact is matched by external key when one is mapped: mailbox
		/// directories look for a user of the domain by username, then by external key, then by the
		/// first mapped email; other directories match by directory and external key, plus owner
		/// when ownerGuid is given. Without a match the result is new with a fresh guid. Errors are
		/// logged and the matched contact, possibly null, is returned.
		/// </summary>
		protected CContact getCurrentContact(String ownerGuid = null)
		{
			CContact contactFound = null;
			try
			{
				String externalKey = null;
				// The external key is read with no contact passed, so getFieldRawValue overrides
				// must handle a null currentContact.
				if (_directory.Fields.DirectoryInfos != null && !String.IsNullOrEmpty(_directory.Fields.DirectoryInfos.ExternalKey))
					externalKey = getFieldValue(_directory.Fields.DirectoryInfos.ExternalKey, "ExternalKey", null);

				CContact currentContact = new CContact();
				currentContact.IsNew = true;
				if (externalKey != null)
				{
					if (_directory.Type == EDirectoryType.Mailboxes)
					{
						String username = getFieldValue(_directory.Fields.UserInfos.Username, "Username", currentContact);
						if (!String.IsNullOrWhiteSpace(username))
						{
							username = username.ToLower();
							List<CContact> contacts = CContext.Database
							.Queryable<CContact>()
							.Where(c =>
								c.IsUser == true
								&& c.DomainGuid == _directory.DomainGuid
								&& c.UserInfos.Username == username
							).ToList();
							// Each lookup copies only identity, picture, creation date, user,
							// presence, personal and device data from the stored row; the field
							// values below are always rebuilt from the source.
							contactFound = contacts == null || contacts.Count <= 0 ? null : contacts.Select(c => new CContact()
							{
								Guid = c.Guid,
								PersonGuid = c.PersonGuid,
								Picture = c.Picture,
								CreatedOn = c.CreatedOn,
								UserInfos = c.UserInfos,
								Presences = c.Presences,
								ExternalUserInfos = c.ExternalUserInfos,
								PersonalInfos = c.PersonalInfos,
								Devices = c.Devices
							}).FirstOrDefault();
						}
						if (contactFound == null)
						{
							List<CContact> contacts = CContext.Database
							.Queryable<CContact>()
							.Where(c =>
								c.IsUser == true
								&& c.DomainGuid == _directory.DomainGuid
								&& c.DirectoryInfos.ExternalKey == externalKey
							).ToList();
							contactFound = contacts == null || contacts.Count <= 0 ? null : contacts.Select(c => new CContact()
							{
								Guid = c.Guid,
								PersonGuid = c.PersonGuid,
								Picture = c.Picture,
								CreatedOn = c.CreatedOn,
								UserInfos = c.UserInfos,
								Presences = c.Presences,
								ExternalUserInfos = c.ExternalUserInfos,
								PersonalInfos = c.PersonalInfos,
								Devices = c.Devices
							}).FirstOrDefault();
						}
						if (contactFound == null)
						{
							String email = null;
							if (_directory.Fields.Emails != null) {
								var emailMap = _directory.Fields.Emails.FirstOrDefault();
								if (emailMap != null) {
									// Only the first email mapping is used for this lookup, under
									// the same "Emails|key" map name used when filling emails
									// below.
									email = getFieldValue(emailMap.Value, "Emails|" + emailMap.Key, currentContact);
									if (email != null)
										email = email.ToLower();
								}
							}
							if (!String.IsNullOrWhiteSpace(email))
							{
								CResult<CContact> result = CContext.Database.QueriesContacts.GetUserByEmail(_directory.DomainGuid, email);
								if (result != null && result.Result != null)
								{
									contactFound = new CContact()
									{
										Guid = result.Result.Guid,
										PersonGuid = result.Result.PersonGuid,
										Picture = result.Result.Picture,
										CreatedOn = result.Result.CreatedOn,
										Devices = result.Result.Devices,
										UserInfos = result.Result.UserInfos,
										Presences = result.Result.Presences,
										ExternalUserInfos = result.Result.ExternalUserInfos,
										PersonalInfos = result.Result.PersonalInfos,
									};
								}
								else
								{
									contactFound = null;
								}

							}
						}
						if (contactFound != null)
							contactFound.IsNew = true;
					}
					else if (String.IsNullOrWhiteSpace(ownerGuid))
					{
						List<CContact> contacts = CContext.Database
						.Queryable<CContact>()
						.Where(c =>
							c.DirectoryInfos.DirectoryGuid == _directory.Guid
							&& c.DirectoryInfos.ExternalKey == externalKey
						).ToList();
						contactFound = contacts == null || contacts.Count <= 0 ? null : contacts.Select(c => new CContact()
						{
							Guid = c.Guid,
							PersonGuid = c.PersonGuid,
							Picture = c.Picture,
							CreatedOn = c.CreatedOn,
							UserInfos = c.UserInfos,
							Presences = c.Presences,
							ExternalUserInfos = c.ExternalUserInfos,
							PersonalInfos = c.PersonalInfos,
							Devices = c.Devices
						}).FirstOrDefault();

					}
					else
					{
						List<CContact> contacts = CContext.Database
						.Queryable<CContact>()
						.Where(c =>
							c.DirectoryInfos.DirectoryGuid == _directory.Guid
							&& c.DirectoryInfos.ExternalKey == externalKey
							&& c.DirectoryInfos.OwnerGuid == ownerGuid
						).ToList();
						contactFound = contacts == null || contacts.Count <= 0 ? null : contacts.Select(c => new CContact()
						{
							Guid = c.Guid,
							PersonGuid = c.PersonGuid,
							Picture = c.Picture,
							CreatedOn = c.CreatedOn,
							UserInfos = c.UserInfos,
							Presences = c.Presences,
							ExternalUserInfos = c.ExternalUserInfos,
							PersonalInfos = c.PersonalInfos,
							Devices = c.Devices
						}).FirstOrDefault();
					}
				}
				// A matched contact keeps its guid, person, picture, creation date, user data and
				// devices, so an update targets the same stored record instead of creating a
				// duplicate.
				if (contactFound != null)
				{
					currentContact.IsNew = false;
					currentContact.Guid = contactFound.Guid;
					currentContact.PersonGuid = contactFound.PersonGuid;
					currentContact.Picture = contactFound.Picture;
					currentContact.CreatedOn = contactFound.CreatedOn;
					currentContact.UserInfos = contactFound.UserInfos;
					currentContact.Presences = contactFound.Presences;
					currentContact.ExternalUserInfos = contactFound.ExternalUserInfos;
					currentContact.PersonalInfos = contactFound.PersonalInfos;
					currentContact.Devices = contactFound.Devices;
				}
				// Matched contacts keep their stored guid; new ones get a lowercase random guid,
				// which also names any picture saved below.
				if (String.IsNullOrWhiteSpace(currentContact.Guid))
					currentContact.Guid = System.Guid.NewGuid().ToString().ToLower();

				currentContact.DomainGuid = _directory.DomainGuid;
				currentContact.Firstname = getFieldValue(_directory.Fields.Firstname, "Firstname", currentContact);
				currentContact.Lastname = getFieldValue(_directory.Fields.Lastname, "Lastname", currentContact);
				currentContact.Company = getFieldValue(_directory.Fields.Company, "Company", currentContact);

				// Directory infos are rebuilt from the directory on every call, so stored internal
				// keys are replaced by an empty list whenever the directory maps DirectoryInfos.
				currentContact.DirectoryInfos = new CDirectoryInfos();
				currentContact.DirectoryInfos.DirectoryGuid = _directory.Guid;
				currentContact.DirectoryInfos.Priority = _directory.Priority;
				if (_directory.Fields.UserInfos != null)
				{
					if(currentContact.UserInfos == null)
						currentContact.UserInfos = new CUserInfos();
					currentContact.UserInfos.Username = getFieldValue(_directory.Fields.UserInfos.Username, "Username", currentContact);
					currentContact.UserInfos.Init = _directory.Fields.UserInfos.Init;
					// An existing culture is kept; the directory's default is used only when none
					// is set.
					if (String.IsNullOrWhiteSpace(currentContact.UserInfos.Culture))
						currentContact.UserInfos.Culture = _directory.Fields.UserInfos.Culture;
					currentContact.UserInfos.Enabled = true;
					currentContact.Type = _directory.Type == EDirectoryType.Mailboxes ? EContactType.Mailbox : EContactType.Contact;
					// Usernames are stored lowercase, matching the lowercase comparison used by
					// the mailbox lookup above.
					if(!String.IsNullOrWhiteSpace(currentContact.UserInfos.Username))
						currentContact.UserInfos.Username = currentContact.UserInfos.Username.ToLower();
				}
				if (_directory.Fields.DirectoryInfos != null)
				{
					currentContact.DirectoryInfos.ExternalKey = getFieldValue(_directory.Fields.DirectoryInfos.ExternalKey, "ExternalKey", currentContact);
					currentContact.DirectoryInfos.InternalKeys = new List<String>();
				}
				// Only the first device mapping is used: it is copied as a template, given a fresh
				// guid and the number read from the source.
				if (_directory.Fields.Devices != null && _directory.Fields.Devices.Count > 0)
				{
					CDevice device = CTools.CopyObject<CDevice, CDevice>(_directory.Fields.Devices[0]);
					device.Guid = System.Guid.NewGuid().ToString().ToLower();
					device.Number = getFieldValue(_directory.Fields.Devices[0].Number, "Devices", currentContact);
					device.DomainGuid = _directory.DomainGuid;
					if (_directory.UseDialingPlan)
					{
						// Numbers longer than the dialing plan's internal length are reduced by
						// getInternal; shorter or equal ones are left as read.
						if (device.Number != null && device.Number.Length > _dialingPlan.InternalLength)
							device.Number = getInternal(device.Number);
					}
					if (device.SipConfiguration == null)
						device.SipConfiguration = new CSipConfiguration();
					device.SipConfiguration.IsMonitoredByServer = true;
					if (device.Protocole == EProtocol.SIP)
						device.SipConfiguration.Username = device.Number;

					// The stored devices are replaced only when there are none, when a non-empty
					// new number differs from the first stored one, or when the protocol differs;
					// otherwise they are kept unchanged, including their guid.
					if (currentContact.Devices == null
						|| currentContact.Devices.Count == 0
						|| (!String.IsNullOrWhiteSpace(device.Number) && currentContact.Devices[0].Number != device.Number)
						|| currentContact.Devices[0].Protocole != device.Protocole
					)
						currentContact.Devices = new System.Collections.ObjectModel.ObservableCollection<CDevice> { device };
				}
				currentContact.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
				if (_directory.Fields.Phones != null)
				{
					// For each phone mapping the value is read three ways: with options applied,
					// raw, and as a label; the red list flag comes from its own mapping. A phone
					// is kept only when its raw value is non-empty, so options cannot make an
					// empty source value appear.
					foreach (CContactInfo phoneMap in _directory.Fields.Phones)
					{
						CContactInfo contactInfo = new CContactInfo();
						contactInfo.Key = phoneMap.Key;
						contactInfo.Value = getFieldValue(phoneMap.Value, "Phones|" + contactInfo.Key, currentContact);
						contactInfo.RawValue = getFieldValue(phoneMap.Value, "Phones|" + contactInfo.Key, currentContact, true);
						contactInfo.RedList = isRedList(getFieldValue(phoneMap.RedList, "RedList|" + phoneMap.Key, currentContact));
						contactInfo.Label = getFieldValue(phoneMap.Value, "Phones|" + contactInfo.Key, currentContact, false, true);
						// Only phones whose key starts with "Internal" are shortened to the
						// internal number form, and only when the directory uses the dialing plan.
						if (phoneMap.Key != null && phoneMap.Key.StartsWith("Internal") && _directory.UseDialingPlan && contactInfo.Value != null && contactInfo.Value.Length > _dialingPlan.InternalLength)
							contactInfo.Value = getInternal(contactInfo.Value);
						if (!String.IsNullOrEmpty(contactInfo.RawValue))
							currentContact.Phones.Add(contactInfo);
					}
				}
				currentContact.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
				if (_directory.Fields.Emails != null)
				{
					foreach (CContactInfo emailMap in _directory.Fields.Emails)
					{
						CContactInfo contactInfo = new CContactInfo();
						contactInfo.Key = emailMap.Key;
						contactInfo.Value = getFieldValue(emailMap.Value, "Emails|" + contactInfo.Key, currentContact);
						contactInfo.RawValue = getFieldValue(emailMap.Value, "Emails|" + contactInfo.Key, currentContact, true);
						contactInfo.Label = getFieldValue(emailMap.Value, "Emails|" + contactInfo.Key, currentContact, false, true);
						// An email is kept only when the raw source value passes
						// CTools.IsValidEmail; the option-applied value is not checked.
						if (!String.IsNullOrEmpty(contactInfo.RawValue) && CTools.IsValidEmail(contactInfo.RawValue))
							currentContact.Emails.Add(contactInfo);
					}
				}
				currentContact.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
				if (_directory.Fields.Addresses != null)
				{
					foreach (CContactInfo addressMap in _directory.Fields.Addresses)
					{
						CContactInfo contactInfo = new CContactInfo();
						contactInfo.Key = addressMap.Key;
						contactInfo.Value = getFieldValue(addressMap.Value, "Addresses|" + contactInfo.Key, currentContact);
						contactInfo.RawValue = getFieldValue(addressMap.Value, "Addresses|" + contactInfo.Key, currentContact, true);
						contactInfo.Label = getFieldValue(addressMap.Value, "Addresses|" + contactInfo.Key, currentContact, false, true);
						if (!String.IsNullOrEmpty(contactInfo.RawValue))
							currentContact.Addresses.Add(contactInfo);
					}
				}
				currentContact.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
				if (_directory.Fields.Urls != null)
				{
					foreach (CContactInfo urlMap in _directory.Fields.Urls)
					{
						CContactInfo contactInfo = new CContactInfo();
						contactInfo.Key = urlMap.Key;
						contactInfo.Value = getFieldValue(urlMap.Value, "Urls|" + contactInfo.Key, currentContact);
						contactInfo.RawValue = getFieldValue(urlMap.Value, "Urls|" + contactInfo.Key, currentContact, true);
						contactInfo.Label = getFieldValue(urlMap.Value, "Urls|" + contactInfo.Key, currentContact, false, true);
						// Values and raw values longer than 2048 characters are cut to their first
						// 2048.
						if (!String.IsNullOrEmpty(contactInfo.Value) && contactInfo.Value.Length > 2048)
							contactInfo.Value = contactInfo.Value.Substring(0, 2048);
						if (!String.IsNullOrEmpty(contactInfo.RawValue) && contactInfo.RawValue.Length > 2048)
							contactInfo.RawValue = contactInfo.RawValue.Substring(0, 2048);
						if (!String.IsNullOrEmpty(contactInfo.RawValue))
							currentContact.Urls.Add(contactInfo);
					}
				}
				currentContact.Customs = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
				if (_directory.Fields.Customs != null)
				{
					foreach (CContactInfo customMap in _directory.Fields.Customs)
					{
						CContactInfo contactInfo = new CContactInfo();
						EContactInfoType contactInfoType = EContactInfoType.None;
						contactInfo.Key = customMap.Key;
						// Custom values use the ref overload so that an 'a' or 'i' option sets the
						// info type (address or URL) stored on the entry.
						contactInfo.Value = getFieldValue(customMap.Value, "Customs|" + contactInfo.Key, currentContact, ref contactInfoType);
						contactInfo.RawValue = getFieldValue(customMap.Value, "Customs|" + contactInfo.Key, currentContact, true);
						contactInfo.Type = contactInfoType;
						if (!String.IsNullOrEmpty(contactInfo.RawValue))
							currentContact.Customs.Add(contactInfo);
					}
				}
				String url = getFieldValue(_directory.Fields.Picture, "Picture", currentContact);
				if (!String.IsNullOrEmpty(url))
				{
					// Picture URLs over 2048 characters are dropped entirely rather than cut.
					if (url.Length > 2048)
						url = "";
					// For the Generic server type an external picture URL is downloaded and stored
					// locally as "<contact guid>.jpg"; a URL already under the local picture
					// prefix is kept as is. A non-web URL or a failed download leaves the picture
					// empty.
					if (_directory.ServerType == EDirectoryServerType.Generic && url.IndexOf(URL_PICTURE_PREFIX) < 0)
					{
						try
						{
							if (!isWebUrl(url))
							{
								url = "";
							}
							else
							{
								Byte[] data = null;
								using (WebClient client = new WebClient())
								{
									data = client.DownloadData(url);
								}
								String filename = FILE_PICTURE_PREFIX + currentContact.Guid + ".jpg";
								url = URL_PICTURE_PREFIX + currentContact.Guid + ".jpg" + "?time=" + DateTime.UtcNow.Ticks;
								File.WriteAllBytes(filename, data);
							}
						}
						catch (Exception)
						{
							url = "";
						}
					}
				}
				// A mailbox contact keeps its stored picture; for other directory types the source
				// value, possibly empty, always replaces it.
				if (String.IsNullOrWhiteSpace(currentContact.Picture) || _directory.Type != EDirectoryType.Mailboxes)
					currentContact.Picture = url;

				CLogger.Info(currentContact.Firstname + " " + currentContact.Lastname + " > " + currentContact.Phones.Count);
				// Empty collections are stored as null rather than as empty lists.
				if (currentContact.Phones.Count == 0) currentContact.Phones = null;
				if (currentContact.Emails.Count == 0) currentContact.Emails = null;
				if (currentContact.Addresses.Count == 0) currentContact.Addresses = null;
				if (currentContact.Urls.Count == 0) currentContact.Urls = null;
				if (currentContact.Customs.Count == 0) currentContact.Customs = null;

				return currentContact;
			}
			catch (Exception e)
			{
				CLogger.Error(e);
				return contactFound;
			}
		}
		/// <summary>
		/// Reduces a number to its internal form. When the DIRECTORY_FORMAT_NUMBER parameter is set
		/// it holds '|'-separated rules "method:pattern:replacement", applied in order; each rule
		/// needs at least two colons, and patterns cannot contain ':' or '|'. Without the parameter
		/// the number keeps its last InternalLength characters, e.g. "0145671234" with length 4
		/// gives "1234".
		/// </summary>
		private String getInternal(String number)
		{
			String replace = CContext.Controllers.Parameters.GetValue("DIRECTORY_FORMAT_NUMBER", "", null, null);
			if (!String.IsNullOrWhiteSpace(replace))
			{
				String result = number;
				String[] rules = replace.Split('|');
				foreach (String rule in rules)
				{
					String[] parts = rule.Split(':');
					String method = parts[0];
					String pattern = parts[1];
					String replaceTo = parts[2];
					// "match" keeps only the concatenated regex matches, e.g. pattern "[0-9]"
					// turns "+33 (1) 45" into "33145"; "replace" then applies a regex replacement,
					// e.g. "^33" to "0" gives "0145". Other method names leave the number
					// unchanged.
					if (method == "match")
					{
						String aux = String.Empty;
						foreach (Match item in Regex.Matches(result, pattern))
						{
							aux += item.Value;
						}
						result = aux;
					}
					else if (method == "replace")
					{
						result = Regex.Replace(result, pattern, replaceTo);
					}
				}
				number = result;
			}
			else
			{
				number = number.Substring(number.Length - _dialingPlan.InternalLength);
			}
			return number;
		}
		/// <summary>
		/// Default settings for a new directory of this reader type; the base sets only Priority 1.
		/// </summary>
		public virtual CDirectory Template
		{
			get
			{
				return new CDirectory()
				{
					Priority = 1
				};
			}
		}
		/// <summary>
		/// Settings for a private directory, by default the same as Template.
		/// </summary>
		public virtual CDirectory TemplatePrivate
		{
			get
			{
				return Template;
			}
		}
		/// <summary>
		/// Chooses the reader class from the directory's server type and assigns the directory to
		/// it. Lotus and Salesforce also depend on the directory type: only Private and Company are
		/// handled, and any other combination, like an unlisted server type, returns null with no
		/// directory assigned.
		/// </summary>
		public static IContactsReader FromDirectory(CDirectory directory)
		{
			IContactsReader reader = null;
			switch (directory.ServerType)
			{
				case EDirectoryServerType.SqlServer:
					reader = new CContactsReaderSqlServer();
					break;
				case EDirectoryServerType.ODBC:
					reader = new CContactsReaderOdbc();
					break;
				case EDirectoryServerType.Exchange2010:
					reader = new CContactsReaderExchange2010();
					break;
				case EDirectoryServerType.SELDAREX:
					reader = new CContactsReaderSeldarex();
					break;
				case EDirectoryServerType.Exchange:
					reader = new CContactsReaderExchange();
					break;
				case EDirectoryServerType.LDAP:
					reader = new CContactsReaderLdap();
					break;
				case EDirectoryServerType.ActiveDirectory:
					reader = new CContactsReaderActiveDirectory();
					break;
				case EDirectoryServerType.A5000At:
					reader = new CContactsReaderA5000Int();
					break;
				case EDirectoryServerType.A5000Ct:
					reader = new CContactsReaderA5000Ext();
					break;
				case EDirectoryServerType.Lotus:
					if (directory.Type == EDirectoryType.Private)
					{
						reader = new CContactsReaderLotusPrivate();
					}
					else if (directory.Type == EDirectoryType.Company)
					{
						reader = new CContactsReaderLotusPublic();
					}
					break;
				case EDirectoryServerType.GoogleApps:
					reader = new CContactsReaderGoogleApps();
					break;
				case EDirectoryServerType.MicrosoftGraph:
					reader = new ZimbraContacts.ZimbraContactsReader();
					break;
				case EDirectoryServerType.OdataV4:
					reader = new ContactSync.Outlook.OutlookContactsReader();
					break;
				case EDirectoryServerType.DasTelefonBuch:
					reader = new CContactsReaderDasTelefonBuch();
					break;
				case EDirectoryServerType.CardDav:
					reader = new CContactsReaderCardDav();
					break;
				case EDirectoryServerType.Salesforce:
					if (directory.Type == EDirectoryType.Company)
					{
						reader = new CContactsReaderSalesforcePublic();
					}
					else if (directory.Type == EDirectoryType.Private)
					{
						reader = new CContactsReaderSalesforcePrivate();
					}
					break;
				case EDirectoryServerType.Generic:
					reader = new CContactsReaderGeneric();
					break;
			}
			if (reader != null)
			{
				reader.Directory = directory;
			}
			return reader;
		}
	}
}

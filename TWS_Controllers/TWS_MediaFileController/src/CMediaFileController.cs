using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_MediaFileController
{
	/// <summary>
	/// Media files (CMediaFile records in the database, the sound itself on disk where the PBX
	/// connectors play it from Path), default announcements and voicemail messages (CDocument
	/// carrying a CMediaFile whose State is an EMailMessageState name).
	/// </summary>
	public class CMediaFileController : IMediaFileController
	{
		/// <summary>
		/// Names under which the default announcements are stored, one record per culture (State
		/// holds the two-letter culture, empty for the generic one). A record with an owner is that
		/// user's own default; one without an owner is the system default.
		/// </summary>
		public const string DEFAULT_TELVIREX_ANNOUNCEMENT = "DefaultTelvirexAnnouncement";
		public const string DEFAULT_USER_TELVIREX_ANNOUNCEMENT = "DefaultUserTelvirexAnnouncement";

		/// <summary>
		/// Name of the user's incoming-call media record.
		/// </summary>
		public const string INCOMING_CALL_MEDIA = "IncomingCallMedia";

		/// <summary>
		/// Folder of the media written by the server, under CContext.DataPath.
		/// </summary>
		private const string MEDIA_FOLDER = "Media";
		private const string MESSAGES_FOLDER = "Messages";

		private const int G711_SAMPLE_RATE = 8000;

		public CMediaFileController()
		{
		}

		#region Media

		public CResult<CMediaFile> GetTelvirexMediaByName(string name, string userGuid = "", string appGuid = "")
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				IQueryable<CMediaFile> query = CContext.Database.Queryable<CMediaFile>().Where(m => m.Name == name);
				if (!string.IsNullOrEmpty(userGuid))
					query = query.Where(m => m.OwnerGuid == userGuid);
				if (!string.IsNullOrEmpty(appGuid))
					query = query.Where(m => m.ApplicationGuid == appGuid);
				// No match is not an error: Result stays null.
				result.Result = query.FirstOrDefault();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult AddTelvirexMedia(string appGUid, string name, string filePath, string url, int duration)
		{
			CMediaFile mediaFile = new CMediaFile()
			{
				ApplicationGuid = appGUid,
				Name = name,
				Path = filePath,
				URL = url,
				Duration = duration,
				MediaType = EMediaTWSType.ANNOUNCEMENT,
				DateStart = DateTime.MinValue,
				DateEnd = DateTime.MinValue
			};
			return save(mediaFile);
		}

		public CResult<CMediaFile> AddMedia(string domainGuid, string appGuid, string userguid, string name, string filePath, int duration, string url, DateTime dateStart, DateTime dateEnd, EMediaFileType returnType = EMediaFileType.VM)
		{
			CMediaFile mediaFile = new CMediaFile()
			{
				ApplicationGuid = appGuid,
				OwnerGuid = userguid,
				Name = name,
				Path = filePath,
				URL = url,
				Duration = duration,
				MediaType = EMediaTWSType.MEDIA,
				DateStart = dateStart,
				DateEnd = dateEnd
			};
			return save(mediaFile);
		}

		public CResult<CMediaFile> GetMediaInfo(string mediaGuid)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				result.Result = CContext.Database.Queryable<CMediaFile>().FirstOrDefault(m => m.Guid == mediaGuid);
				if (result.Result == null)
					result.ErrorMessage = nameof(EError.ObjectNotExist);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult<CMediaFile> GetMediaInfoFromDoc(string mediaGuid)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			CResult<CDocument> document = GetMailMessage(mediaGuid);
			if (!document.Ok)
				result.ErrorMessage = document.ErrorMessage;
			else if (document.Result.MediaFile == null)
				result.ErrorMessage = nameof(EError.ObjectNotExist);
			else
				result.Result = document.Result.MediaFile;
			return result;
		}

		/// <summary>
		/// Removes the record only; the sound file stays on disk (shipped sounds are registered
		/// from the data folder). DeleteMediaFile also removes the file.
		/// </summary>
		public CResult DeleteMedia(string guidMedia)
		{
			return CContext.Database.Delete<CMediaFile>(guidMedia);
		}

		public CResult DeleteMediaFile(CMediaFile mediaFile)
		{
			CResult result = CContext.Database.Delete<CMediaFile>(mediaFile.Guid);
			if (result.Ok && !string.IsNullOrEmpty(mediaFile.Path))
			{
				CResult resultFile = TWS_DeleteFile(mediaFile.Path);
				if (!resultFile.Ok)
					result.ErrorMessage = resultFile.ErrorMessage;
			}
			return result;
		}

		public CResult TWS_DeleteFile(string fileName)
		{
			CResult result = new CResult();
			try
			{
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
					result.AffectedDocuments = 1;
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The data goes to a new file named after the media's guid, with the type as extension.
		/// </summary>
		public CResult<CMediaFile> SaveMedia(string domainGuid, string userGuid, string mediaName, byte[] mediaData, EMediaFileType mediaFileType)
		{
			CMediaFile mediaFile = new CMediaFile()
			{
				Name = mediaName,
				OwnerGuid = userGuid,
				MediaType = EMediaTWSType.MEDIA,
				DateStart = DateTime.Now,
				DateEnd = DateTime.MinValue
			};
			return write(domainGuid, userGuid, mediaFile, mediaData, mediaFileType);
		}

		/// <summary>
		/// Saves the announcement record; given data is written to its file first (the existing
		/// Path, or a new file). With no data, the file at Path is taken as it is.
		/// </summary>
		public CResult<CMediaFile> SaveAnnouncement(string domainGuid, string userGuid, CMediaFile mediaFile, byte[] mediaData)
		{
			if (!string.IsNullOrEmpty(userGuid))
				mediaFile.OwnerGuid = userGuid;
			if (mediaFile.MediaType == EMediaTWSType.NONE)
				mediaFile.MediaType = EMediaTWSType.ANNOUNCEMENT;
			if (mediaData == null)
				return save(mediaFile);
			return write(domainGuid, userGuid, mediaFile, mediaData, EMediaFileType.WAV);
		}

		public CResult<CMediaFile[]> GetUserMediaInfo(string userGuid, EMediaFileType returnType = EMediaFileType.VM)
		{
			return GetUserMediaInfoByApp("", userGuid, returnType);
		}

		public CResult<CMediaFile[]> GetUserMediaInfoByApp(string appGuid, string userGuid, EMediaFileType returnType = EMediaFileType.VM)
		{
			CResult<CMediaFile[]> result = new CResult<CMediaFile[]>();
			try
			{
				IQueryable<CMediaFile> query = CContext.Database.Queryable<CMediaFile>().Where(m => m.OwnerGuid == userGuid);
				if (!string.IsNullOrEmpty(appGuid))
					query = query.Where(m => m.ApplicationGuid == appGuid);
				result.Result = query.ToArray();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The user's media marked online (the greeting played by the voicemail); Result is null
		/// when the user has none.
		/// </summary>
		public CResult<CMediaFile> GetUserOnlineMedia(string userGuid)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				result.Result = CContext.Database.Queryable<CMediaFile>().FirstOrDefault(m => m.OwnerGuid == userGuid && m.IsOnline);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// One online media per user: the others of the user go offline.
		/// </summary>
		public CResult<CMediaFile> SetUserOnlineMedia(string userGuid, string mediaGuid)
		{
			CResult<CMediaFile> result = GetMediaInfo(mediaGuid);
			try
			{
				if (!result.Ok)
					return result;
				if (result.Result.OwnerGuid != userGuid)
				{
					result.Result = null;
					result.ErrorMessage = nameof(EError.unauthorizedAction);
					return result;
				}
				foreach (CMediaFile online in CContext.Database.Queryable<CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.IsOnline).ToList())
				{
					online.IsOnline = false;
					CContext.Database.Save(online);
				}
				result.Result.IsOnline = true;
				CResult<CMediaFile> saved = CContext.Database.Save(result.Result);
				if (!saved.Ok)
					result.ErrorMessage = saved.ErrorMessage;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult<string> GetNewMediaFileName(string domainGuid, string appGuid, string userGuid)
		{
			return newFileName(MEDIA_FOLDER, domainGuid, userGuid);
		}

		public CResult<string> GetNewMessageFileName(string userGuid)
		{
			return newFileName(MESSAGES_FOLDER, "", userGuid);
		}

		#endregion

		#region Default announcements

		public CResult<CMediaFile> GetDefaultTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true)
		{
			return getDefault(DEFAULT_TELVIREX_ANNOUNCEMENT, userGuid, culture2letter, replace);
		}

		public CResult<CMediaFile> GetDefaultUserTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true)
		{
			return getDefault(DEFAULT_USER_TELVIREX_ANNOUNCEMENT, userGuid, culture2letter, replace);
		}

		public int CountDefaultTELVIREXAnnouncements()
		{
			return systemDefaults(DEFAULT_TELVIREX_ANNOUNCEMENT).Count;
		}

		public int CountDefaultUserTELVIREXAnnouncements()
		{
			return systemDefaults(DEFAULT_USER_TELVIREX_ANNOUNCEMENT).Count;
		}

		/// <summary>
		/// Removes the system default records of every culture (users' own defaults stay).
		/// </summary>
		public CResult DeleteDefaultTELVIREXAnnouncement()
		{
			return deleteDefaults(DEFAULT_TELVIREX_ANNOUNCEMENT);
		}

		public CResult DeleteDefaultUserTELVIREXAnnouncement()
		{
			return deleteDefaults(DEFAULT_USER_TELVIREX_ANNOUNCEMENT);
		}

		/// <summary>
		/// The culture is the given one, else the user's. The user's own default comes before the
		/// system one; with replace, the generic default (no culture) stands in for a culture that
		/// has none. Result is null when nothing fits.
		/// </summary>
		private CResult<CMediaFile> getDefault(string name, string userGuid, string culture2letter, bool replace)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				string culture = culture2letter;
				if (string.IsNullOrEmpty(culture) && !string.IsNullOrEmpty(userGuid))
				{
					CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
					culture = user?.UserInfos?.Culture;
				}
				culture = string.IsNullOrEmpty(culture) ? "" : culture.Substring(0, Math.Min(2, culture.Length)).ToLower();

				List<CMediaFile> defaults = CContext.Database.Queryable<CMediaFile>().Where(m => m.Name == name).ToList();
				List<CMediaFile> candidates = defaults.Where(m => !string.IsNullOrEmpty(userGuid) && m.OwnerGuid == userGuid).ToList();
				candidates.AddRange(defaults.Where(m => string.IsNullOrEmpty(m.OwnerGuid)));

				result.Result = candidates.FirstOrDefault(m => (m.State ?? "").ToLower() == culture);
				if (result.Result == null && replace)
					result.Result = candidates.FirstOrDefault(m => string.IsNullOrEmpty(m.State));
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		private List<CMediaFile> systemDefaults(string name)
		{
			return CContext.Database.Queryable<CMediaFile>().Where(m => m.Name == name).ToList().Where(m => string.IsNullOrEmpty(m.OwnerGuid)).ToList();
		}

		private CResult deleteDefaults(string name)
		{
			CResult result = new CResult();
			try
			{
				result = CContext.Database.Delete<CMediaFile>(systemDefaults(name).Select(m => m.Guid).ToList());
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		#endregion

		#region User announcements

		public CResult<CMediaFile> CreateIncomingCallMediaFile(string domainGuid, string userGuid, string mediaGuid)
		{
			return setReference(userGuid, mediaGuid, EMediaTWSType.ANNOUNCEMENT, INCOMING_CALL_MEDIA);
		}

		public CResult<CMediaFile> GetIncomingCallMediaFile(string userGuid)
		{
			return getReference(userGuid, EMediaTWSType.ANNOUNCEMENT, INCOMING_CALL_MEDIA);
		}

		public CResult<CMediaFile> GetMediaForSimpleAnnouncement(string userGuid)
		{
			return getReference(userGuid, EMediaTWSType.ANNOUNCEMENT_SIMPLE, null);
		}

		public CResult<CMediaFile> SetMediaSimpleAnnouncementOption(string userGuid, string mediaGuid)
		{
			return setReference(userGuid, mediaGuid, EMediaTWSType.ANNOUNCEMENT_SIMPLE, null);
		}

		public CResult<CMediaFile> GetMediaForPresetAnnouncement(string userGuid)
		{
			return getReference(userGuid, EMediaTWSType.ANNOUNCEMENT_PRESET, null);
		}

		public CResult<CMediaFile> SetMediaForPresetAnnouncement(string userGuid, string mediaReferenceGuid)
		{
			return setReference(userGuid, mediaReferenceGuid, EMediaTWSType.ANNOUNCEMENT_PRESET, null);
		}

		/// <summary>
		/// The user's record of that type (and name, when given); Result is null when he has none.
		/// </summary>
		private CResult<CMediaFile> getReference(string userGuid, EMediaTWSType mediaType, string name)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				result.Result = CContext.Database.Queryable<CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.MediaType == mediaType).ToList()
					.FirstOrDefault(m => name == null || m.Name == name);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The user's record of that type (made when he has none) references the media, the
		/// user's own or one with no owner, and plays its file.
		/// </summary>
		private CResult<CMediaFile> setReference(string userGuid, string mediaGuid, EMediaTWSType mediaType, string name)
		{
			CResult<CMediaFile> result = GetMediaInfo(mediaGuid);
			if (!result.Ok)
				return result;
			CMediaFile media = result.Result;
			if (!string.IsNullOrEmpty(media.OwnerGuid) && media.OwnerGuid != userGuid)
				return new CResult<CMediaFile> { ErrorMessage = nameof(EError.unauthorizedAction) };
			result = getReference(userGuid, mediaType, name);
			if (!result.Ok)
				return result;
			CMediaFile reference = result.Result ?? new CMediaFile { OwnerGuid = userGuid, MediaType = mediaType };
			reference.Name = name ?? media.Name;
			reference.MediaReferenceGuid = media.Guid;
			reference.ApplicationGuid = media.ApplicationGuid;
			reference.Path = media.Path;
			reference.URL = media.URL;
			reference.Duration = media.Duration;
			return save(reference);
		}

		#endregion

		#region Voicemail messages

		public CResult<CDocument> GetMailMessage(string msgGuid)
		{
			CResult<CDocument> result = new CResult<CDocument>();
			try
			{
				result.Result = CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == msgGuid);
				if (result.Result == null)
					result.ErrorMessage = nameof(EError.ObjectNotExist);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// A voice-mail message left for the user: a TWSVOICEMAIL document of his, towards the
		/// remote contact, whose media (no record of its own) holds the file and the state.
		/// </summary>
		public CResult<CDocument> AddMessage(string domainGuid, string userGuid, string filePath, string remoteContact, string contactGuid, string url, DateTime timeStart, DateTime timeEnd, long duration, EMailMessageState state)
		{
			CDocument document = new CDocument()
			{
				ActionType = EActionType.TWSVOICEMAIL,
				CreateOn = timeStart,
				UpdateOn = timeEnd,
				OwnerGuid = userGuid,
				ToGuid = contactGuid,
				ToPhone = remoteContact,
				Acls = new List<string> { userGuid },
				MediaFile = new CMediaFile()
				{
					Name = Path.GetFileName(filePath),
					Path = filePath,
					Directory = Path.GetDirectoryName(filePath),
					URL = url,
					Duration = (int)duration,
					MediaType = EMediaTWSType.MEDIA,
					OwnerGuid = userGuid,
					State = state.ToString(),
					DateStart = timeStart,
					DateEnd = timeEnd
				}
			};
			return CContext.Database.Save(document);
		}

		public int CountAllUserMessagesByState(string userGuid, EMailMessageState state)
		{
			CResult<CDocument[]> messages = GetAllUserMessagesByState(userGuid, state);
			return messages.Ok ? messages.Result.Length : 0;
		}

		public CResult<CDocument[]> GetAllUserMessagesByState(string userGuid, EMailMessageState state)
		{
			CResult<CDocument[]> result = new CResult<CDocument[]>();
			try
			{
				result.Result = CContext.Database.Queryable<CDocument>().Where(d => d.OwnerGuid == userGuid && d.ActionType == EActionType.TWSVOICEMAIL).ToList()
					.Where(d => d.MediaFile != null && d.MediaFile.State == state.ToString()).ToArray();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult ChangeMessageState(string docGuid, EMailMessageState state)
		{
			CResult<CDocument> result = GetMailMessage(docGuid);
			if (!result.Ok)
				return result;
			if (result.Result.MediaFile == null)
				return new CResult { ErrorMessage = nameof(EError.ObjectNotExist) };
			result.Result.MediaFile.State = state.ToString();
			result.Result.UpdateOn = DateTime.Now;
			return CContext.Database.Save(result.Result);
		}

		/// <summary>
		/// Tells the user's clients how many new (recent) messages he has, by a notification kept
		/// under one id per user, as the PBX voice-mail count is.
		/// </summary>
		public int SendCountNewVMMessageEvent(string userGuid)
		{
			int count = CountAllUserMessagesByState(userGuid, EMailMessageState.recent);
			CContext.Controllers.Notifications.SendNotification(new CNotification()
			{
				NotifGuid = "notif-twsvm-" + userGuid,
				ActionType = EActionType.TWSVOICEMAIL,
				OwnerGuid = userGuid,
				Acls = new List<string> { userGuid },
				CreatedAt = DateTime.Now,
				Parameter = string.Empty,
				Summary = count.ToString()
			}, true);
			return count;
		}

		#endregion

		#region Conversion

		public string ConvertFile(string srcFile, EMediaFileType mediaFileType)
		{
			int duration;
			return ConvertFile(srcFile, mediaFileType, out duration);
		}

		/// <summary>
		/// G.711 raw sound (.ul/.ulaw/.mu µ-law, .al/.alaw A-law, 8 kHz mono, as the PBX records it)
		/// becomes a 16-bit PCM WAV file beside it. A WAV source is returned as it is. Other
		/// conversions need codecs that are not here: null, logged.
		/// </summary>
		public string ConvertFile(string srcFile, EMediaFileType mediaFileType, out int duration)
		{
			duration = 0;
			try
			{
				string extension = Path.GetExtension(srcFile).ToLower();
				if (mediaFileType != EMediaFileType.WAV)
					throw new NotSupportedException("Conversion to " + mediaFileType + " is not supported");
				if (extension == ".wav")
				{
					duration = wavDuration(srcFile);
					return srcFile;
				}

				Func<byte, short> decode;
				if (extension == ".ul" || extension == ".ulaw" || extension == ".mu")
					decode = muLawToLinear;
				else if (extension == ".al" || extension == ".alaw")
					decode = aLawToLinear;
				else
					throw new NotSupportedException("Conversion of " + extension + " files is not supported");

				byte[] samples = File.ReadAllBytes(srcFile);
				string dstFile = Path.ChangeExtension(srcFile, ".wav");
				using (BinaryWriter writer = new BinaryWriter(File.Create(dstFile)))
				{
					writeWavHeader(writer, samples.Length * 2);
					foreach (byte sample in samples)
						writer.Write(decode(sample));
				}
				duration = samples.Length / G711_SAMPLE_RATE;
				return dstFile;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// The media's file converted by ConvertFile; the media then stands for the new file (its
		/// record saved when it has one). A file already of the type stays as it is unless forced;
		/// an existing converted file is taken unless replaceExistingFile; deleteOldFile removes
		/// the source.
		/// </summary>
		public CResult<CMediaFile> ConvertMediaFile(CMediaFile mediaFile, EMediaFileType mediaFileType, bool replaceExistingFile = false, bool deleteOldFile = false, bool forceToConvertSameType = false)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				string source = mediaFile.Path;
				string target = Path.ChangeExtension(source, "." + mediaFileType.ToString().ToLower());
				result.Result = mediaFile;
				if (!forceToConvertSameType && string.Equals(source, target, StringComparison.OrdinalIgnoreCase))
					return result;
				int duration;
				if (replaceExistingFile || !File.Exists(target))
					target = ConvertFile(source, mediaFileType, out duration);
				else
					duration = wavDuration(target);
				if (target == null)
				{
					result.Result = null;
					result.ErrorMessage = nameof(EError.actionFailed);
					return result;
				}
				if (deleteOldFile && !string.Equals(source, target, StringComparison.OrdinalIgnoreCase))
					TWS_DeleteFile(source);
				mediaFile.Path = target;
				mediaFile.Duration = duration;
				mediaFile.URL = toUrl(target) ?? mediaFile.URL;
				if (!string.IsNullOrEmpty(mediaFile.Guid) && CContext.Database.Queryable<CMediaFile>().FirstOrDefault(m => m.Guid == mediaFile.Guid) != null)
					result = save(mediaFile);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.Result = null;
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		private static void writeWavHeader(BinaryWriter writer, int dataLength)
		{
			writer.Write(new[] { 'R', 'I', 'F', 'F' });
			writer.Write(36 + dataLength);
			writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
			writer.Write(16);
			writer.Write((short)1);                 // PCM
			writer.Write((short)1);                 // mono
			writer.Write(G711_SAMPLE_RATE);
			writer.Write(G711_SAMPLE_RATE * 2);     // bytes per second
			writer.Write((short)2);                 // block align
			writer.Write((short)16);                // bits per sample
			writer.Write(new[] { 'd', 'a', 't', 'a' });
			writer.Write(dataLength);
		}

		private static short muLawToLinear(byte value)
		{
			int u = ~value & 0xFF;
			int exponent = (u >> 4) & 0x07;
			int sample = ((((u & 0x0F) << 3) + 0x84) << exponent) - 0x84;
			return (short)((u & 0x80) != 0 ? -sample : sample);
		}

		private static short aLawToLinear(byte value)
		{
			int a = value ^ 0x55;
			int exponent = (a >> 4) & 0x07;
			int mantissa = a & 0x0F;
			int sample = exponent == 0 ? (mantissa << 4) + 8 : ((mantissa << 4) + 0x108) << (exponent - 1);
			return (short)((a & 0x80) != 0 ? sample : -sample);
		}

		/// <summary>
		/// Seconds of a WAV file from its header (bytes per second) and its data size.
		/// </summary>
		private static int wavDuration(string file)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
				{
					reader.BaseStream.Position = 28;
					int bytesPerSecond = reader.ReadInt32();
					return bytesPerSecond > 0 ? (int)((reader.BaseStream.Length - 44) / bytesPerSecond) : 0;
				}
			}
			catch (Exception)
			{
				return 0;
			}
		}

		#endregion

		#region Private

		private CResult<CMediaFile> save(CMediaFile mediaFile)
		{
			CResult<CMediaFile> result = CContext.Database.Save(mediaFile);
			if (!result.Ok)
				result.Result = null;
			return result;
		}

		/// <summary>
		/// Writes the data to the media's file (a new one under the media folder when it has no
		/// Path), then saves the record with its duration and URL.
		/// </summary>
		private CResult<CMediaFile> write(string domainGuid, string userGuid, CMediaFile mediaFile, byte[] mediaData, EMediaFileType mediaFileType)
		{
			CResult<CMediaFile> result = new CResult<CMediaFile>();
			try
			{
				if (string.IsNullOrEmpty(mediaFile.Path))
				{
					CResult<string> fileName = GetNewMediaFileName(domainGuid, mediaFile.ApplicationGuid, userGuid);
					fileName.ThrowIfError();
					string extension = (mediaFileType == EMediaFileType.VM || mediaFileType == EMediaFileType.NONE ? EMediaFileType.WAV : mediaFileType).ToString().ToLower();
					mediaFile.Path = fileName.Result + "." + extension;
				}
				File.WriteAllBytes(mediaFile.Path, mediaData);
				if (Path.GetExtension(mediaFile.Path).ToLower() == ".wav")
					mediaFile.Duration = wavDuration(mediaFile.Path);
				if (string.IsNullOrEmpty(mediaFile.URL))
					mediaFile.URL = toUrl(mediaFile.Path);
				result = save(mediaFile);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// A new file name (no extension) in DataPath\folder\domain\user, the folders made.
		/// </summary>
		private CResult<string> newFileName(string folder, string domainGuid, string userGuid)
		{
			CResult<string> result = new CResult<string>();
			try
			{
				string directory = Path.Combine(CContext.DataPath, folder);
				if (!string.IsNullOrEmpty(domainGuid))
					directory = Path.Combine(directory, domainGuid);
				if (!string.IsNullOrEmpty(userGuid))
					directory = Path.Combine(directory, userGuid);
				Directory.CreateDirectory(directory);
				result.Result = Path.Combine(directory, Guid.NewGuid().ToString());
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The URL of a file under the data folder: DataURL followed by its relative path.
		/// </summary>
		private static string toUrl(string path)
		{
			string dataPath = CContext.DataPath;
			if (!path.StartsWith(dataPath, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(CContext.DataURL))
				return null;
			return CContext.DataURL.TrimEnd('/') + "/" + path.Substring(dataPath.Length).TrimStart('\\', '/').Replace('\\', '/');
		}

		#endregion

	}
}

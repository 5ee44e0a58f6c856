/*
 * Admin operations that read, save and delete per-domain records (scripts, collaboration servers,
 * intercom groups, mail servers, SMS providers and PBX links) directly through CContext.Database.
 * Reads filter by DomainGuid, Guid or protocol. When a read throws, it logs the exception and
 * returns null, so callers must tell null (failure) apart from an empty array (no matches). Saves
 * refuse a record whose DomainGuid is null or empty before any database call. Saves and deletes
 * report failures through the returned result's ErrorMessage instead of throwing. Only the
 * intercom group methods also signal the update controller and keep a bound group in step.
 */
using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
	public partial class CAdminController : IAdminController
	{
		public CScript[] GetScriptsByDomain(string guidDomain)
		{
			// Never assigned, so the catch path always returns null.
			CScript[] arrScripts = null;
			try
			{
				// ToArray runs the query inside the try, so query failures land in the catch
				// rather than later in the caller.
				return CContext.Database.Queryable<CScript>()
					.Where(s => s.DomainGuid == guidDomain)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrScripts;
		}

		public CResult<CScript> SaveScript(CScript script)
		{
			CResult<CScript> result = new CResult<CScript>();
			try
			{
				// The throw is caught below, so a missing domain reaches the caller as
				// ErrorMessage on the result created above.
				if(string.IsNullOrEmpty(script.DomainGuid))
					throw new CTwsException("Неверный домен");

				result = CContext.Database.Save(script);
			}
			catch(Exception ex)
			{
				// If Save threw, result is still the fresh object from the start of the method;
				// otherwise it is whatever Save returned.
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CResult DeleteScripts(string[] guidsScripts)
		{
			CResult result = new CResult();
			try
			{
				// The whole guid array goes to the database in one call, and its outcome comes
				// back as the returned CResult.
				result = CContext.Database.Delete<CScript>(guidsScripts);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CCollaborationServer[] GetCollaborationServersByDomain(string guidDomain)
		{
			CCollaborationServer[] arrCollaborationServers = null;
			try
			{
				return CContext.Database.Queryable<CCollaborationServer>()
					.Where(cs => cs.DomainGuid == guidDomain)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrCollaborationServers;
		}

		public CCollaborationServer GetCollaborationServerByGuid(string guidCollaborationServer)
		{
			CCollaborationServer collaborationServer = null;
			try
			{
				// FirstOrDefault yields null when no server has this Guid, which is also the value
				// returned after an exception.
				return CContext.Database.Queryable<CCollaborationServer>()
					.FirstOrDefault(cs => cs.Guid == guidCollaborationServer);
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return collaborationServer;
		}

		public CResult<CCollaborationServer> SaveCollaborationServer(CCollaborationServer collaborationServer)
		{
			CResult<CCollaborationServer> result = new CResult<CCollaborationServer>();
			try
			{
				// Same domain guard as the other saves, applied before the database is touched.
				if(string.IsNullOrEmpty(collaborationServer.DomainGuid))
					throw new CTwsException("Неверный домен");

				result = CContext.Database.Save(collaborationServer);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CResult DeleteCollaborationServers(string[] guidsCollaborationServers)
		{
			CResult result = new CResult();
			try
			{
				result = CContext.Database.Delete<CCollaborationServer>(guidsCollaborationServers);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CIntercomGroup[] GetIntercomGroupsByDomain(string guidDomain)
		{
			CIntercomGroup[] arrIntercomGroups = null;
			try
			{
				return CContext.Database.Queryable<CIntercomGroup>()
					.Where(ig => ig.DomainGuid == guidDomain)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrIntercomGroups;
		}

		public CResult<CIntercomGroup> SaveIntercomGroup(CIntercomGroup intercomGroup)
		{
			CResult<CIntercomGroup> result = new CResult<CIntercomGroup>();
			try
			{
				if(string.IsNullOrEmpty(intercomGroup.DomainGuid))
					throw new CTwsException("Неверный домен");

				result = CContext.Database.Save(intercomGroup);
				// The update is signalled only when Save produced a stored record, and it carries
				// that record's Guid.
				if(result.Result != null)
					CContext.Controllers.Update.SignalUpdate(EUpdateWhat.AllFromIntercomGroup, result.Result.Guid);

				// The bound group is synced after the save and the signal, using the saved
				// record's Guid, Name and DomainGuid. If this step fails, the intercom group stays
				// saved even though the result reports an error.
				SaveBoundGroup(result.Result.Guid, EGuidType.IntercomGroup, result.Result.Name,
					result.Result.DomainGuid).ThrowIfError();
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CResult DeleteIntercomGroups(string[] guidsIntercomGroups)
		{
			CResult result = new CResult();
			try
			{
				result = CContext.Database.Delete<CIntercomGroup>(guidsIntercomGroups);
				// Placed before the update signal and the bound-group cleanup, so a failed delete
				// can stop the method here.
				result.ThrowIfError();

				// Signals all the deleted guids at once, ahead of removing their bound groups.
				CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DeleteFromIntercomGroup, guidsIntercomGroups);

				DeleteBoundGroups(guidsIntercomGroups, EGuidType.IntercomGroup).ThrowIfError();
			}
			catch(Exception ex)
			{
				// By this point result may already be the Delete result, so an error from a later
				// step is written over it while the rows remain deleted.
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CMailServer[] GetMailServersByDomain(string guidDomain)
		{
			CMailServer[] arrMailServers = null;
			try
			{
				return CContext.Database.Queryable<CMailServer>()
					.Where(ms => ms.DomainGuid == guidDomain)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrMailServers;
		}

		public CResult<CMailServer> SaveMailServer(CMailServer mailServer)
		{
			CResult<CMailServer> result = new CResult<CMailServer>();
			try
			{
				// A mail server without a domain is refused the same way.
				if(string.IsNullOrEmpty(mailServer.DomainGuid))
					throw new CTwsException("Неверный домен");

				result = CContext.Database.Save(mailServer);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CResult DeleteMailServers(string[] guidsMailServers)
		{
			CResult result = new CResult();
			try
			{
				// The outcome of deleting the array comes back in the CResult from the database.
				result = CContext.Database.Delete<CMailServer>(guidsMailServers);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CSmsProvider[] GetSmsProvidersByDomain(string guidDomain)
		{
			CSmsProvider[] arrSmsProviders = null;
			try
			{
				return CContext.Database.Queryable<CSmsProvider>()
					.Where(sp => sp.DomainGuid == guidDomain)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrSmsProviders;
		}

		public CResult<CSmsProvider> SaveSmsProvider(CSmsProvider smsProvider)
		{
			CResult<CSmsProvider> result = new CResult<CSmsProvider>();
			try
			{
				// SMS providers go through the same domain guard and Save call.
				if(string.IsNullOrEmpty(smsProvider.DomainGuid))
					throw new CTwsException("Неверный домен");

				result = CContext.Database.Save(smsProvider);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CResult DeleteSmsProviders(string[] guidsSmsProviders)
		{
			CResult result = new CResult();
			try
			{
				result = CContext.Database.Delete<CSmsProvider>(guidsSmsProviders);
			}
			catch(Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}

		public CPbxLink[] GetPbxLinksByDomain(string guidDomain)
		{
			CPbxLink[] arrPbxLinks = null;
			try
			{
				return CContext.Database.Queryable<CPbxLink>()
					.Where(pl => pl.DomainGuid == guidDomain)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrPbxLinks;
		}

		public CPbxLink[] GetPbxLinksByProtocol(string guidDomain, EProtocol protocol)
		{
			CPbxLink[] arrPbxLinks = null;
			try
			{
				// Both conditions share one Where, so a link must match the domain and the
				// protocol. An unmatched pair gives an empty array, while an exception gives null.
				return CContext.Database.Queryable<CPbxLink>()
					.Where(pl => pl.DomainGuid == guidDomain && pl.Protocol == protocol)
					.ToArray();
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
			}

			return arrPbxLinks;
		}
	}
}

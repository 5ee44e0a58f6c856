using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
#if _clr20_
using System.ServiceProcess;
#endif
using System.Web;
using System.Web.Management;
using System.Web.Security;
using DorsaLix;
using DorsaLix.Artifacts;
using TWS_Context;
using RaldaNo;
using TWS_Logger;
using Telvirex.TWS.GenericClass;
using System.IO.Compression;
using System.Net;
using System.ServiceModel.Web;
using System.Net.Http.Headers;
using System.Web.UI;
using TWS_Interfaces;
using TWS_Factory;
using TWS_WebSvc;
using TWS_WebSvcExtension;
using System.Linq.Expressions;
using System.Linq;
using System.Security.Policy;



namespace BelmeRa
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BelmeRa: IUserService
    {
        private string m_defaultFormatDisplayName;

        public BelmeRa()
        {
            m_defaultFormatDisplayName = "{Firstname} {Lastname}";
            CFactory.Init();
        }

        private void TWS_Options()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
        }

        public string TWS_Test(string username)
        {
            return "test";
        }

        public CAutoConnectInfos TWS_GetAutoConnectInfos(string username)
        {
            try
            {
                CAutoConnectInfos autoConnectInfos = new CAutoConnectInfos();
                CContact contact = CContext.Controllers.Tokens.GetUserByUsername(username);
                if (contact == null)
                {
                    autoConnectInfos.IsUser = false;
                    autoConnectInfos.AuthMethods = CContext.Controllers.Parameters.GetValue(TWS_WebSvc.CConstants.c_apiCategory, TWS_WebSvc.CConstants.c_apiAuthenticationMethods);
                }
                else
                {
                    autoConnectInfos.IsUser = true;
                    autoConnectInfos.AuthMethods = CContext.Controllers.Parameters.GetValue(TWS_WebSvc.CConstants.c_apiCategory, TWS_WebSvc.CConstants.c_apiAuthenticationMethods, contact.Guid);
                }
                return autoConnectInfos;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CToken TWS_GetMyToken(string username, string password)
        {
            try
            {
                return CContext.Controllers.Tokens.GetMyToken(username, password);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult<CToken> TWS_GetMyToken2(string apiKey, string username, string password)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                result = CContext.Controllers.Tokens.GetMyToken2(apiKey, username, password);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult<CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                result = CContext.Controllers.Tokens.GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CUserProfile TWS_GetMyProfile(string guidToken)
        {
            try
            {
                return CContext.Controllers.User.GetProfile(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion)
        {
            CUserProfile result = null;
            try
            {
                switch (appVersion)
                {
                    case "1.0":
                    case "1.1":
                    case "1.2":
                    case "1.3":
                        result = CContext.Controllers.User.GetProfile(guidToken);
                        break;

                    default:
                        result = CContext.Controllers.User.GetProfile(guidToken, ESystemVersion.e_v2);
                        break;
                }

                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CUserProfile TWS_GetMyPorfileLite(string guidToken)
        {
            try
            {
                CUserProfile result = CContext.Controllers.User.GetProfile(guidToken);
                result.People = null;
                result.PhoneQueues = null;
                result.Parameters = null;
                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact TWS_GetMyUser(string guidToken)
        {
            try
            {
                CContact result = CContext.Controllers.User.Get(guidToken);
                if (result != null && result.UserInfos != null)
                {
                    result.UserInfos.Password = String.Empty;
                }
                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public string TWS_GetMyAlerter(string guidToken)
        {
            try
            {
                return CContext.Controllers.User.GetAlerterContent(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public string TWS_KeepAlive()
        {
            try
            {
                return "alive";
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return ex.Message;
            }
        }

        public string TWS_GetMyApplicationPages(string guidToken)
        {
            try
            {
                return CContext.Controllers.User.GetMyApplicationPages(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CNotification[] TWS_GetMyNotifications(string guidToken)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                var notif = CContext.Controllers.Notifications.GetNotifications(guid);
                return notif;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CDocument[] TWS_GetNewDocuments(string guidToken)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                var documents = CContext.Controllers.Notifications.GetNewDocuments(guid);
                return documents;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CNotification[] TWS_GetNotificationViews(string guidToken)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                var notif = CContext.Controllers.Notifications.GetNotificationViews(guid);
                return notif;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.Notifications.AcknowledgeNotifications(guid, guidsNotifications);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_SendNotification(string guidToken, CNotification notification, Boolean includeOwner)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (String.IsNullOrEmpty(guid))
                {
                    result.ErrorMessage = EError.e_error_user_get.ToString();
                    return result;
                }
                result = CContext.Controllers.Notifications.SendNotification(notification, includeOwner);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CProfile[] TWS_GetProfiles(string guidToken)
        {
            CProfile[] profiles = null;
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                profiles = CContext.Controllers.User.GetProfiles(guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return profiles;
        }

        public CResult TWS_SetActiveProfile(string guidToken, string guidProfile)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.User.SetActiveProfile(guid, guidProfile);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile)
        {
            CResult<CProfile> result = new CResult<CProfile>();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.User.SaveProfile(guid, profile);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult TWS_DeleteProfile(string guidToken, string guidProfile)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.User.DeleteProfile(guid, guidProfile);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public ICollection<CDirectory> TWS_GetMyDirectories(string guidToken)
        {
            try
            {
                var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                return CContext.Controllers.Contacts.GetDirectories(user.Guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CCollaborationServer> TWS_GetMyCollaborations(string guidToken)
        {
            try
            {
                var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                return CContext.Database.Queryable<CCollaborationServer>().Where(u => u.DomainGuid == user.DomainGuid).ToList<CCollaborationServer>();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CContact> TWS_GetContactsByDirectory(string guidToken, string guidDirectory)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                return CContext.Controllers.Contacts.GetByDirectory(guid, guidDirectory);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CContact> TWS_GetPeopleByDirectory(string guidToken, string guidDirectory)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                return CContext.Controllers.Contacts.GetPeopleByDirectory(guid, guidDirectory);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult<CContact> TWS_SaveContact(string guidToken, CContact contact)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                result = CContext.Controllers.Contacts.SaveFavorite(guidToken, contact);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult TWS_DeleteContact(string guidToken, string guidContact)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.Contacts.DeleteFavorite(guidToken, guidContact);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult TWS_SetUserCulture(string guidToken, string newCulture)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.User.SetCulture(guidToken, newCulture);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_SetUserPassword(string guidToken, string newPassword)
        {
            CResult result = new CResult();
            try
            {
                string guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.User.SetPassword(guid, newPassword);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_GenerateUserPassword(string username)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.User.GenerateNewPassword(username);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.User.SetDevicePassword(guid, deviceNumber, newPassword);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The infos of the token's user's device deviceNumber: its number, type and the address
        /// of the PBX link it is on; deviceNotFound when the user has no such device. The
        /// contract keeps the parameters of TWS_SetUserDevicePassword: newPassword is not read
        /// (TWS_SetUserDevicePassword changes it).
        /// </summary>
        public CResult<CDeviceInfos> TWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword)
        {
            CResult<CDeviceInfos> result = new CResult<CDeviceInfos>();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guid);
                CDevice device = user != null && user.Devices != null ? user.Devices.FirstOrDefault(d => d.Number == deviceNumber) : null;
                if (device == null)
                {
                    result.ErrorMessage = EError.deviceNotFound.ToString();
                    return result;
                }
                CPbxLink pbxLink = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == device.PbxLinkGuid);
                result.Result = new CDeviceInfos
                {
                    Device = device.Number,
                    Type = device.Type.ToString(),
                    Provider = pbxLink != null ? pbxLink.Ip : null
                };
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                result = CContext.Controllers.User.SetVoiceMailPassword(guid, newVoiceMailPassword);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public string FormatContactName(string userGuid, string firstname, string lastname)
        {
            string contName = String.Empty;
            m_defaultFormatDisplayName = "{Firstname} {Lastname}";

            if (String.IsNullOrEmpty(firstname))
            {
                m_defaultFormatDisplayName = "Empty {Lastname}";
            }

            if (String.IsNullOrEmpty(lastname))
            {
                m_defaultFormatDisplayName = "{Firstname} Empty";
            }

            if (String.IsNullOrEmpty(firstname) && String.IsNullOrEmpty(lastname))
            {
                return contName;
            }

            if (CContext.Controllers.Parameters.GetValue<Boolean>(CConstants2.c_paramInverseNameDisplayCulture, true, userGuid, RaldaNo.CConstants.c_defaultDomainGuid))
            {
                contName = m_defaultFormatDisplayName.Replace("{Firstname} {Lastname}", lastname + " " + firstname).Replace("{Firstname} Empty", lastname).Replace("Empty {Lastname}", firstname); // Last Name - First Name Form
            }
            else
            {
                contName = m_defaultFormatDisplayName.Replace("{Firstname} {Lastname}", firstname + " " + lastname).Replace("{Firstname} Empty", firstname).Replace("Empty {Lastname}", lastname); // First Name - Last Name Form
            }
            return contName;
        }

        public CResult TWS_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text)
        {
            CResult result = new CResult();
            try
            {
                var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                if (user != null)
                {
                    CContactInfo email = user.Emails?.Where(e => e.Value != null && e.Value != "").FirstOrDefault();
                    if (email != null)
                    {
                        var ok = CContext.Controllers.Actions.SendEmail(user.Guid, email.Value, this.FormatContactName(user.Guid, user.Firstname, user.Lastname), emailTo, contactNameTo, subject, text, "", false);
                        if (ok != EError.e_error_none)
                        {
                            result.ErrorMessage = ok.ToString();
                        }
                    }
                    else
                    {
                        result.ErrorMessage = EError.e_error_email_any.ToString();
                    }
                }
                else
                {
                    result.ErrorMessage = EError.e_error_user_get.ToString();
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_SetUserPresence(string guidToken, CPresenceInfo presence)
        {
            CResult result = new CResult();
            try
            {
                var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                result = CContext.Controllers.Contacts.SetPresence(user.Guid, presence, false);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.Contacts.SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken)
        {
            CCollaborationInfos[] collab = null;
            try
            {
                collab = CContext.Controllers.User.GetCollaborationInfos(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return collab;
        }

        public CResult TWS_SetCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.User.SetCollaborationInfos(guidToken, collaborationInfos);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult<CCollaborationInfos> TWS_SaveCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos)
        {
            CResult<CCollaborationInfos> result = new CResult<CCollaborationInfos>();
            try
            {
                result = CContext.Controllers.User.SaveCollaborationInfos(guidToken, collaborationInfos);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson)
        {
            try
            {
                var userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                return CContext.Controllers.Contacts.GetPictures(userGuid, guidPerson);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public string TWS_SetUserPicture(string guidToken, Byte[] picture)
        {
            string fileName = null;
            try
            {
                var user = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                fileName = CContext.Controllers.Contacts.SetPicture(user, user, new CContactPicture() { Data = picture, ImageFormat = "png" });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return fileName;
        }

        public string TWS_SetUserPicture2(string guidToken, CContactPicture picture)
        {
            string fileName = null;
            try
            {
                var user = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                fileName = CContext.Controllers.Contacts.SetPicture(user, user, picture);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return fileName;
        }

        public string TWS_SetContactPicture(string guidToken, string guidContact, Byte[] pictureData, String format)
        {
            string fileName = null;
            try
            {
                var user = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                fileName = CContext.Controllers.Contacts.SetPicture(user, guidContact, new CContactPicture() { Data = pictureData, ImageFormat = format });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return fileName;
        }

        public ICollection<CContactsList> TWS_GetMyContactsLists(string guidToken)
        {
            try
            {
                return CContext.Controllers.ContactsLists.Get(guidToken, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CContact> TWS_GetMyPeople(string guidToken)
        {
            try
            {
                return CContext.Controllers.ContactsLists.GetPeople(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContactsList TWS_SaveContactsList(string guidToken, CContactsList contactsList)
        {
            try
            {
                return CContext.Controllers.ContactsLists.Save(guidToken, contactsList);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContactsList[] TWS_SaveContactsLists(string guidToken, CContactsList[] contactsLists)
        {
            try
            {
                List<CContactsList> savedContactsLists = new List<CContactsList>();
                foreach (CContactsList contactsList in contactsLists)
                {
                    var scl = CContext.Controllers.ContactsLists.Save(guidToken, contactsList);
                    if (scl != null)
                    {
                        savedContactsLists.Add(scl);
                    }
                }
                return savedContactsLists.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult TWS_SetContactsListsPositions(string guidToken, String[] orderedGuidsContactsLists)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.ContactsLists.SetPositions(guidToken, orderedGuidsContactsLists);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult TWS_DeleteContactsLists(string guidToken, String[] guidsContactsLists)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Controllers.ContactsLists.Delete(guidToken, guidsContactsLists);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public ICollection<CContactsList> TWS_GetPublicContactsLists(string guidToken)
        {
            try
            {
                return CContext.Controllers.ContactsLists.GetPublic(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CContact> TWS_GetPeopleByContactsList(string guidToken, string guidContactsList)
        {
            try
            {
                return CContext.Controllers.ContactsLists.GetPeopleByContactsList(guidToken, guidContactsList);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson)
        {
            try
            {
                return CContext.Controllers.ContactsLists.AddPerson(guidToken, guidContactsList, guidPerson);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson)
        {
            try
            {
                CContact contact = null;
                foreach (var guidContactsList in guidContactsLists)
                {
                    contact = CContext.Controllers.ContactsLists.AddPerson(guidToken, guidContactsList, guidPerson);
                }
                contact = this.TWS_GetPerson(guidToken, guidPerson);
                foreach (var guidContactsList in contact.PersonalInfos.ContactsListsGuids.Except<String>(guidContactsLists).ToArray<String>())
                {
                    CContext.Controllers.ContactsLists.RemovePerson(guidToken, guidContactsList, guidPerson);
                }
                // Update
                contact.PersonalInfos.ContactsListsGuids = guidContactsLists.ToList<String>();
                return contact;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons)
        {
            try
            {
                List <CContact>contacts = new  List<CContact>();
                foreach (String guidPerson in guidPersons)
                {
                    CContact c = this.TWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
                    if (c != null)
                    {
                        contacts.Add(c);
                    }
                }
                return contacts.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons)
        {
            try
            {
                List<CContact> contacts = new List<CContact>();
                foreach (String guidPerson in guidPersons)
                {
                    CContact contact = null;
                    foreach (var guidContactsList in guidContactsLists)
                    {
                        contact = CContext.Controllers.ContactsLists.AddPerson(guidToken, guidContactsList, guidPerson);
                    }
                    if (contact != null)
                    {
                        contacts.Add(contact);
                    }
                }
                return contacts.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public Int32 TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson)
        {
            try
            {
                return CContext.Controllers.ContactsLists.RemovePerson(guidToken, guidContactsList, guidPerson);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        public Int32 TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone)
        {
            try
            {
                return CContext.Controllers.ContactsLists.SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        public Int32 TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName)
        {
            try
            {
                return CContext.Controllers.ContactsLists.SavePersonDisplayName(guidToken, guidPerson, displayName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        public Int32 TWS_SetParametersForUser(string guidToken, CMiniParameter[] miniParameters)
        {
            try
            {
                var returnedCode = CContext.Controllers.Parameters.SetParametersForUser(guidToken, miniParameters);
                if (returnedCode == (Int32)EError.e_error_none && miniParameters != null && miniParameters.Length > 0)
                {
                    foreach (CMiniParameter miniParameter in miniParameters)
                    {
                        if (miniParameter != null && miniParameter.Name == TWS_WebSvc.CConstants.c_paramNameIsRejectBusyCalls)
                        {
                            var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                            if (user != null && !String.IsNullOrEmpty(user.Guid))
                            {
                                CGenericMessageEvent message = new CGenericMessageEvent(CUserAction.c_ActionUpdateParameter, RaldaNo.CConstants.c_defaultDomainGuid, RaldaNo.CTools.XmlSerialize<CMiniParameter[]>(miniParameters));
                                CGenericSocketClient.SendGenericEventAndClose(new CGenericEvent(user.Guid, "", "", message), "");
                                break;
                            }
                        }
                    }
                }
                return returnedCode;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        public Int32 TWS_SetParametersForUserAndCaller(string guidToken, CMiniParameter[] miniParameters)
        {
            try
            {
                var returnedCode = CContext.Controllers.Parameters.SetParametersForUser(guidToken, miniParameters);
                if (returnedCode == (Int32)EError.e_error_none && miniParameters != null && miniParameters.Length > 0)
                {
                    var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                    if (user != null && !String.IsNullOrEmpty(user.Guid))
                    {
                        CGenericMessageEvent message = new CGenericMessageEvent(CUserAction.c_ActionUpdateParameter, RaldaNo.CConstants.c_defaultDomainGuid, RaldaNo.CTools.XmlSerialize<CMiniParameter[]>(miniParameters));
                        CGenericSocketClient.SendGenericEventAndClose(new CGenericEvent(user.Guid, "", "", message), "");
                    }
                }
                return returnedCode;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        public List<CUserPhone> TWS_GetUserPhones(string guidToken)
        {
            try
            {
                return CContext.Controllers.User.GetUserPhones(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult<CUserPhone> TWS_SaveUserPhone(string guidToken, CUserPhone userPhone)
        {
            try
            {
                return CContext.Controllers.User.SaveUserPhone(guidToken, userPhone);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone)
        {
            try
            {
                return CContext.Controllers.User.DeleteUserPhone(guidToken, guidUserPhone);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword)
        {
            CResult result = new CResult();
            try
            {
                var userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                var user = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == userGuid);
                var devices = user.Devices.Where(u => u.Number == deviceNumber);
                foreach (CDevice device in devices)
                {
                    device.AdminUsername = adminUsername;
                    device.AdminPassword = adminPassword;
                }
                CContext.Database.Save(user);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip)
        {
            CResult result = new CResult();
            try
            {
                IPAddress.Parse(ip);
                var userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                var user = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == userGuid);
                var devices = user.Devices.Where(u => u.Number == deviceNumber);
                foreach (CDevice device in devices)
                {
                    device.Ip = ip;
                }
                CContext.Database.Save(user);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CUserPresence[] TWS_GetUserPresences(string guidToken)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                return CContext.Controllers.User.GetUserPresences(guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult<CUserPresence> TWS_SaveUserPresence(string guidToken, CUserPresence userPresence)
        {
            CResult<CUserPresence> result = new CResult<CUserPresence>();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (!String.IsNullOrEmpty(guid) && userPresence != null)
                {
                    userPresence.UserGuid = guid;
                    result = CContext.Controllers.User.SaveUserPresence(userPresence);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences)
        {
            CResult result = new CResult();
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (String.IsNullOrEmpty(guid))
                {
                    result.ErrorMessage = EError.e_error_user_get.ToString();
                    return result;
                }
                var ownGuids = (CContext.Controllers.User.GetUserPresences(guid) ?? new CUserPresence[0]).Select(p => p.Guid).ToList();
                result = CContext.Controllers.User.DeleteUserPresences(guidsUserPresences?.Where(g => ownGuids.Contains(g)).ToArray());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public Boolean TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson)
        {
            try
            {
                return CContext.Controllers.Authorizations.IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        public CSearchResult TWS_SearchPeople(string guidToken, String search)
        {
            try
            {
                return CContext.Controllers.Contacts.SearchPeople(guidToken, search, null, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CSearchResult TWS_SearchPeopleShrinked(string guidToken, String search, String[] keepProperties)
        {
            try
            {
                var result = CContext.Controllers.Contacts.SearchPeople(guidToken, search, null, false);
                var objs = (Object)result.Results;
                CObjectsShrinker.KeepProperties(ref objs, keepProperties);
                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CSearchResult TWS_SearchPeopleAdvanced(string guidToken, String search, String[] guidsDirectories)
        {
            try
            {
                return CContext.Controllers.Contacts.SearchPeople(guidToken, search, guidsDirectories, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact TWS_GetPerson(string guidToken, string guidPerson)
        {
            try
            {
                var user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                return CContext.Controllers.Contacts.GetPerson(user.Guid, guidPerson);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CContact> TWS_GetPeople(string guidToken, string[] guidsPeople)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                return CContext.Controllers.Contacts.GetPeople(guid, guidsPeople);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public ICollection<CContact> TWS_GetContactsByPerson(string guidToken, string guidPerson)
        {
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                return CContext.Controllers.Contacts.GetByPerson(guid, guidPerson);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult<CConfigStandalone> TWS_SaveConfigStandalone(CConfigStandalone config)
        {
            CResult<CConfigStandalone> result = new CResult<CConfigStandalone>();
            try
            {
                result = CContext.Controllers.Admin.SaveConfigStandalone(config);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CConfigStandalone TWS_GetConfigStandalone()
        {
            try
            {
                return CContext.Controllers.Admin.GetConfigStandalone();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CResult TWS_StoreFile(string guid, string filePath)
        {
            CResult result = new CResult();
            return result;
        }

        public CResult<string> TWS_GetFile(string guid)
        {
            CResult<string> result = new CResult<string>();
            try
            {
                result = CContext.Controllers.User.GetFile(guid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CDevicePbxLink TWS_GetDevicePbxLink(string guidToken)
        {
            CResult<CDevicePbxLink> result = new CResult<CDevicePbxLink>();
            try
            {
                result = CContext.Controllers.User.GetDevicePbxLink(guidToken);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            if (result.Result != null)
            {
                return result.Result;
            }
            return null;
        }

        public CResult<CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid)
        {
            CResult<CPbxLink> result = new CResult<CPbxLink>();
            try
            {
                var pbxlink = CContext.Database.Queryable<CPbxLink>().First(u => u.Guid == pbxLinkGuid);
                result.Result = pbxlink;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public String TWS_GetVersion()
        {
            try
            {
                return File.ReadAllText(CContext.ConfigPath + Path.DirectorySeparatorChar + "version.txt");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;
        }

        public CApplication[] TWS_GetAllApplications(string guidToken)
        {
            CApplication[] applications = null;
            try
            {
                var guid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (!String.IsNullOrEmpty(guid))
                {
                    applications = CContext.Controllers.Admin.GetAllApplications();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return applications;
        }

        public CMiniParameter TWS_GetMiniParameter(string guidToken, string parameterName, string domainGuid)
        {
            CMiniParameter miniParameter = null;
            try
            {
                var userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (!String.IsNullOrEmpty(userGuid))
                {
                    miniParameter = CContext.Controllers.Parameters.GetParameter(parameterName, userGuid, domainGuid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return miniParameter;
        }

        public CResult TWS_SetMiniParameter(string guidToken, CMiniParameter miniParameter)
        {
            CResult result = new CResult();
            try
            {
                var userGuid = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (!String.IsNullOrEmpty(userGuid))
                {
                    CContext.Controllers.Parameters.SetParameter(userGuid, miniParameter);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}

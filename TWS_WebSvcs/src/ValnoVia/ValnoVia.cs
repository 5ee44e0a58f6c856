using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Factory;
using TWS_Logger;

namespace ValnoVia
{
    /// <summary>
    /// Social collaboration web service: the documents (calls, SMS, notes...) a user may see, over
    /// the document queries of the database, SMS over the actions controller, and the call
    /// relations. A user sees a document whose ACLs hold his guid or his domain's guid, or that
    /// he owns or that is addressed to him.
    /// </summary>
    public class ValnoVia : ISocialCollaborationWebSvc
    {
        public ValnoVia()
        {
            CFactory.Init();
        }

        #region Helpers

        private static CContact userOf(string userGuid)
        {
            return string.IsNullOrEmpty(userGuid) ? null : CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
        }

        /// <summary>
        /// The ACLs of a user as the document queries read them: "u|" his guid and "d|" his
        /// domain's guid.
        /// </summary>
        private static string[] aclsOf(CContact user)
        {
            List<string> acls = new List<string> { "u|" + user.Guid };
            if (!string.IsNullOrEmpty(user.DomainGuid))
                acls.Add("d|" + user.DomainGuid);
            return acls.ToArray();
        }

        /// <summary>
        /// The guids the ACLs name, as a document holds them.
        /// </summary>
        private static string[] guidsOf(string[] acls)
        {
            return acls.Select(a => a.Substring(2)).ToArray();
        }

        private static bool canSee(CContact user, CDocument document)
        {
            if (document.OwnerGuid == user.Guid || document.ToGuid == user.Guid)
                return true;
            return document.Acls != null && guidsOf(aclsOf(user)).Any(a => document.Acls.Contains(a));
        }

        /// <summary>
        /// The documents query gives for the user and his ACLs; none for an unknown user.
        /// </summary>
        private static CDocument[] documentsOf(string userGuid, Func<CContact, string[], List<CDocument>> query)
        {
            try
            {
                CContact user = userOf(userGuid);
                if (user == null)
                    return new CDocument[0];
                List<CDocument> documents = query(user, aclsOf(user));
                return documents != null ? documents.ToArray() : new CDocument[0];
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #endregion

        #region Social network

        public bool TWS_ConnectToSocialNetwork(string guidToken, string infoGuid, ETWSState state, string status) { throw new NotImplementedException(); }

        public void TWS_DisconnectFromSocialNetwork(string guidToken, string infoGuid) { throw new NotImplementedException(); }

        public void TWS_StartSocialChat(string guidToken, string roomId, string rtmpUrl, string email) { throw new NotImplementedException(); }

        public void TWS_SetSocialPresence(string guidToken, ETWSState state, string status) { throw new NotImplementedException(); }

        #endregion

        #region SMS

        public CResult<CDocument> TWS_SendSms(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, EActionPublicStatus publicStatus)
        {
            try
            {
                return CContext.Controllers.Actions.SendSms(guidToken, guidContact, documentGuid, phoneNbr, subject, message, publicStatus);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult<CDocument> { ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// An SMS received by an SMSEagle gateway; its timestamp is Unix seconds or a date text
        /// (now when neither).
        /// </summary>
        public void TWS_ReceiveSmsEagle(string apikey, string sender, string timestamp, string msgid, string text)
        {
            try
            {
                DateTime receiveTime;
                long seconds;
                if (long.TryParse(timestamp, out seconds))
                    receiveTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
                else if (!DateTime.TryParse(timestamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out receiveTime))
                    receiveTime = DateTime.Now;
                CContext.Controllers.Actions.ReceiveSms(apikey, sender, receiveTime, msgid, text);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public int TWS_SendSmsTest(string phoneNbr, string subject, string message)
        {
            try
            {
                return CContext.Controllers.Actions.SendSmsTest(phoneNbr, subject, message);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return (int)EError.actionFailed;
            }
        }

        #endregion

        #region Documents

        /// <summary>
        /// The documents the user's ACLs open, those of the owner when one is given.
        /// </summary>
        public CDocument[] TWS_GetMyDocuments(string userGuid, string ownerGuid, int page, int lenght, string search)
        {
            return documentsOf(userGuid, (user, acls) => CContext.Database.GetDocumentsWithAcls(guidsOf(acls), page, lenght, search).Where(d => string.IsNullOrEmpty(ownerGuid) || d.OwnerGuid == ownerGuid).ToList());
        }

        public CDocument[] GetMyDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search)
        {
            return documentsOf(userGuid, (user, acls) => CContext.Database.GetMyDocumentsWithAcls(user.Guid, personGuid, acls, page, lenght, search));
        }

        public CDocument[] GetMyDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, EActionType search)
        {
            return documentsOf(userGuid, (user, acls) => CContext.Database.GetMyDocumentsByTypeWithAcls(user.Guid, personGuid, acls, page, lenght, search));
        }

        public CDocument[] GetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search)
        {
            return documentsOf(userGuid, (user, acls) => CContext.Database.GetPersonDocumentsWithAcls(personGuid, acls, page, lenght, search));
        }

        /// <summary>
        /// The user's own documents with the person, SMS included.
        /// </summary>
        public CDocument[] GetMyPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search)
        {
            return documentsOf(userGuid, (user, acls) => CContext.Database.GetMyDocumentsWithAcls(user.Guid, personGuid, acls, page, lenght, search, true));
        }

        public CDocument[] GetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, EActionType search)
        {
            return documentsOf(userGuid, (user, acls) => CContext.Database.GetPersonDocumentsByTypeWithAcls(user.Guid, personGuid, personGuid, acls, page, lenght, search));
        }

        /// <summary>
        /// Stores the document as it comes, its dates kept (a new one gets a guid); null when it
        /// cannot be stored.
        /// </summary>
        public CDocument TWS_ImportDocument(CDocument document)
        {
            try
            {
                if (document == null)
                    return null;
                if (string.IsNullOrEmpty(document.Guid))
                    document.Guid = Guid.NewGuid().ToString();
                return CContext.Database.Save(document).Ok ? document : null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// A note of the token's user, open to his ACLs.
        /// </summary>
        public CDocument TWS_CreateDocument(string tokenGuid, string rootGuid, string subject, string text)
        {
            try
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(tokenGuid);
                return user == null ? null : createDocument(user, null, rootGuid, EActionType.NOTE, subject, text, guidsOf(aclsOf(user)));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// A document of the user towards the person, open to the given ACLs (the user's own
        /// when none are given).
        /// </summary>
        public CDocument TWS_CreateNewDocument(string userGuid, string personGuid, string rootGuid, EActionType type, string subject, string text, string[] Acls)
        {
            try
            {
                CContact user = userOf(userGuid);
                return user == null ? null : createDocument(user, personGuid, rootGuid, type, subject, text, Acls ?? guidsOf(aclsOf(user)));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Stores a new document; with a root, it is also added to the root's child documents.
        /// </summary>
        private static CDocument createDocument(CContact user, string personGuid, string rootGuid, EActionType type, string subject, string text, string[] acls)
        {
            CContact person = userOf(personGuid);
            DateTime now = DateTime.Now;
            CDocument document = new CDocument
            {
                Guid = Guid.NewGuid().ToString(),
                RootGuid = rootGuid,
                ActionType = type,
                CreateOn = now,
                UpdateOn = now,
                OwnerGuid = user.Guid,
                OwnerFirstName = user.Firstname,
                OwnerLastName = user.Lastname,
                OwnerPicture = user.Picture,
                ToGuid = personGuid,
                ToFirstName = person?.Firstname,
                ToLastName = person?.Lastname,
                ToPicture = person?.Picture,
                Subject = subject,
                Text = text,
                Acls = acls.ToList()
            };
            CContext.Database.Save(document).ThrowIfError();
            CDocument root = string.IsNullOrEmpty(rootGuid) ? null : CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == rootGuid);
            if (root != null)
            {
                if (root.ChildDocuments == null)
                    root.ChildDocuments = new ObservableCollection<CDocument>();
                root.ChildDocuments.Add(document);
                root.UpdateOn = now;
                CContext.Database.Save(root).ThrowIfError();
            }
            return document;
        }

        /// <summary>
        /// Deletes the user's call documents of that kind (incoming, outgoing, missed or all);
        /// returns the guids deleted.
        /// </summary>
        public string[] TWS_DeleteCallLog(string userGuid, ECallLogType type)
        {
            try
            {
                if (string.IsNullOrEmpty(userGuid) || type == ECallLogType.NONE)
                    return new string[0];
                IEnumerable<CDocument> calls = CContext.Database.Queryable<CDocument>()
                    .Where(d => d.OwnerGuid == userGuid && d.ActionType == EActionType.CALL).ToList();
                switch (type)
                {
                    case ECallLogType.INCOMING:
                        calls = calls.Where(d => d.Call != null && d.Call.IncomingCall == 1);
                        break;
                    case ECallLogType.OUTGOING:
                        calls = calls.Where(d => d.Call != null && d.Call.IncomingCall == 0);
                        break;
                    case ECallLogType.MISSED:
                        calls = calls.Where(d => d.Call != null && d.Call.Success == 0);
                        break;
                }
                string[] guids = calls.Select(d => d.Guid).ToArray();
                if (guids.Length > 0)
                    CContext.Database.Delete<CDocument>(guids);
                return guids;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes a document of the user's: returns its guid, or null when it is not found or
        /// not the user's.
        /// </summary>
        public string TWS_DeleteDocument(string userGuid, string documentGuid)
        {
            try
            {
                CDocument document = CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == documentGuid);
                if (document == null || string.IsNullOrEmpty(userGuid) || document.OwnerGuid != userGuid)
                    return null;
                CResult result = CContext.Database.Delete<CDocument>(documentGuid);
                return result.Ok ? documentGuid : null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes a child document out of a document the user may see and deletes it, when the
        /// user owns the child or the document: returns the child's guid, else null.
        /// </summary>
        public string TWS_DeleteChildDocument(string userGuid, string documentGuid, string childDocumentGuid)
        {
            try
            {
                CContact user = userOf(userGuid);
                CDocument document = CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == documentGuid);
                if (user == null || document == null || document.ChildDocuments == null || !canSee(user, document))
                    return null;
                CDocument child = document.ChildDocuments.FirstOrDefault(d => d.Guid == childDocumentGuid);
                if (child == null || (child.OwnerGuid != userGuid && document.OwnerGuid != userGuid))
                    return null;
                document.ChildDocuments.Remove(child);
                document.UpdateOn = DateTime.Now;
                CContext.Database.Save(document).ThrowIfError();
                CContext.Database.Delete<CDocument>(childDocumentGuid);
                return childDocumentGuid;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The document, when the user may see it; else null.
        /// </summary>
        public CDocument TWS_GetDocument(string userGuid, string documentGuid)
        {
            try
            {
                CContact user = userOf(userGuid);
                if (user == null)
                    return null;
                CDocument document = CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == documentGuid);
                return document != null && canSee(user, document) ? document : null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public string TWS_GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            try
            {
                return CContext.Database.GetCurrentConversationIdByPersonGuids(personGuids);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Stores the document (a new one gets a guid and its creation date).
        /// </summary>
        public CResult<CDocument> TWS_SaveDocument(CDocument doc)
        {
            try
            {
                if (doc == null)
                    return new CResult<CDocument> { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                DateTime now = DateTime.Now;
                if (string.IsNullOrEmpty(doc.Guid))
                {
                    doc.Guid = Guid.NewGuid().ToString();
                    doc.CreateOn = now;
                }
                doc.UpdateOn = now;
                return CContext.Database.Save(doc);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult<CDocument> { ErrorMessage = ex.Message };
            }
        }

        #endregion

        #region Call relations

        public CResult<CRelationCall[]> TWS_GetAllRelationsCalls()
        {
            CResult<CRelationCall[]> result = new CResult<CRelationCall[]>();
            try
            {
                result.Result = CContext.Database.Queryable<CRelationCall>().ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Stores the relation (a new one gets a guid); the result carries its guid.
        /// </summary>
        public CResult<string> TWS_SaveRelationCall(CRelationCall relationCall)
        {
            CResult<string> result = new CResult<string>();
            try
            {
                if (relationCall == null)
                {
                    result.ErrorMessage = EError.eINVALID_PARAMETER.ToString();
                    return result;
                }
                if (string.IsNullOrEmpty(relationCall.Guid))
                    relationCall.Guid = Guid.NewGuid().ToString();
                CResult<CRelationCall> saved = CContext.Database.Save(relationCall);
                result.ErrorMessage = saved.ErrorMessage;
                result.Result = relationCall.Guid;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        #endregion
    }
}

/*
 * Removes aged mail documents for each user on a schedule and, when a per-user setting allows it,
 * deletes their media files on disk. Clean queries each user's documents of two action types,
 * newest first, and passes them with GetGuids to DoCleanWhilePages. GetGuids picks ids by age
 * after sparing the newest childless documents. It also starts a background task that deletes the
 * matching files and does not wait for it. The Clean(ids, userGuid) overload deletes documents and
 * logs counts, so file removal and record removal run independently.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TWS_Context;
using DorsaLix;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CClean_Mail : CTask
    {
        public override string GetTime()
        {
            return CContext.Controllers.Parameters.GetValue(Constants.Parameters.TASK_MAILCLEAN_TIMER, Constants.Consts.DEFAULT_TIMER);
        }

        public int GetDays(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue<int>(Constants.Parameters.TASK_MAIL_DAYSTOKEEP, 365, userGuid);
        }

        public int GetToKeep(string userGuid = "")
        {
            return CContext.Controllers.Parameters.GetValue<int>(Constants.Parameters.TASK_MAIL_TOKEEP, 5, userGuid);
        }

        private string[] GetGuids(IQueryable<CDocument> documents,string tempGuid)
        {
            int days = GetDays(tempGuid);
            int toKeep = GetToKeep(tempGuid);
            // The setting defaults to false, so files stay on disk unless it is turned on for the
            // user.
            bool deleteMediaFiles = CContext.Controllers.Parameters.GetValue(Constants.Parameters.TASK_MAIL_DELETEMEDIAFILES, false, tempGuid);
            DateTime dateToClean = DateTime.Now.AddDays(-days);

            CDocument[] dbDocuments = documents.ToArray();
            CDocument[] nsentEmails = dbDocuments.Where(d => d.ChildDocuments == null || d.ChildDocuments.Count == 0).ToArray();
            // The input is newest first, so the 5 newest childless mails (the default) are never
            // chosen.
            nsentEmails = nsentEmails.Skip(toKeep).ToArray();

            string[] result = nsentEmails
                .Where(u => {
                    // With file deletion on, an old mail that has a media file is chosen only when
                    // that file's state is SENT. Otherwise age alone decides, so an old mail
                    // without a media file is always chosen.
                    if(u.CreateOn < dateToClean )
                    {
                        if(deleteMediaFiles && u.MediaFile != null)
                        {
                            return u.MediaFile.State == EMailMessageState.SENT.ToString();
                        }
                        return true;
                    }
                    return false;
                })
                .Select(d => d.Guid)
                .ToArray();

            // File deletion runs on a separate task that is never awaited. GetGuids returns at
            // once, and files may be removed before or after their documents. Failures on this
            // task are only logged.
            Task.Factory.StartNew(() => {
                try
                {
                    foreach (string guid in result)
                    {
                        CDocument item = null;
                        try
                        {
                            // Each guid in result came from nsentEmails, so the lookup finds its
                            // document unless guids repeat.
                            item = nsentEmails.FirstOrDefault(d => d.Guid == guid);
                            if (deleteMediaFiles && item != null && item.MediaFile != null && !string.IsNullOrEmpty(item.MediaFile.Path))
                            {
                                string ext = "";

                                // Works out the suffix for the stored type so it can be swapped
                                // for each extension and every sibling file removed.
                                if (RaldaNo.CTools.IsExtInFileName(item.MediaFile.Path, CConstants.FILE_EXT_HTML))
                                    ext = CConstants.DASH + EMediaFileType.HTML.ToString().ToLower();
                                // The checks run in sequence, so a path matching more than one
                                // extension takes the last match: CSV over TEXT over HTML.
                                if (RaldaNo.CTools.IsExtInFileName(item.MediaFile.Path, CConstants.FILE_EXT_TEXT))
                                    ext = CConstants.DASH + EMediaFileType.TEXT.ToString().ToLower();
                                if (RaldaNo.CTools.IsExtInFileName(item.MediaFile.Path, CConstants.FILE_EXT_CSV))
                                    ext = CConstants.DASH + EMediaFileType.CSV.ToString().ToLower();
                                // A file of any other type (a voice message) is deleted itself.
                                if (ext == "")
                                {
                                    File.Delete(item.MediaFile.Path);
                                    continue;
                                }

                                // Each sibling is found by replacing the type suffix in the
                                // lower-cased path with one extension, then deleted only if it
                                // exists. Absent siblings are skipped without error.
                                if (File.Exists(item.MediaFile.Path.ToLower().Replace(ext, CConstants.FILE_EXT_HTML)))
                                    File.Delete(item.MediaFile.Path.ToLower().Replace(ext, CConstants.FILE_EXT_HTML));
                                if (File.Exists(item.MediaFile.Path.ToLower().Replace(ext, CConstants.FILE_EXT_TEXT)))
                                    File.Delete(item.MediaFile.Path.ToLower().Replace(ext, CConstants.FILE_EXT_TEXT));
                                if (File.Exists(item.MediaFile.Path.ToLower().Replace(ext, CConstants.FILE_EXT_CSV)))
                                    File.Delete(item.MediaFile.Path.ToLower().Replace(ext, CConstants.FILE_EXT_CSV));

                            }
                        }
                        catch (Exception ex)
                        {
                            // One file's failure is logged with its guid and path, when known, and
                            // the loop moves on to the next guid.
                            CLogger.Error(ex, "error Deleting FIle {0} of item {1}", guid, item != null && item.MediaFile != null && !string.IsNullOrEmpty(item.MediaFile.Path) ? item.MediaFile.Path : "");
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Catches anything thrown outside the per-item handler so the background task
                    // does not end with an unobserved exception.
                    CLogger.Error(ex);
                }
            });

            
            // The returned ids do not depend on whether any file deletion succeeded.
            return result;
        }

        public override void Clean()
        {
            try
            {
                var activeUsers = CContext.Database.Queryable<CContact>().Where(c => c.IsUser).Select(c => c.Guid).ToArray();

                foreach(var tempGuid in activeUsers)
                {
                    IQueryable<CDocument> dbDocuments = CContext.Database.Queryable<CDocument>().Where(d => d.OwnerGuid == tempGuid && ((int)d.ActionType == 6 || (int)d.ActionType == 5)).OrderByDescending(c => c.CreateOn);
                    DoCleanWhilePages(dbDocuments, GetGuids, tempGuid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override void Clean(string[] ids, string userGuid = "")
        {
            // A null id array counts as zero, so nothing is deleted and only a message is logged.
            int affectedRows = ids?.Length ?? 0;

            if (affectedRows > 0)
            {
                CResult result = CContext.Database.Delete<CDocument>(ids, 10000);
                CLogger.Info("Mail Task deleted => " + (result?.AffectedDocuments ?? 0).ToString() + " / " + affectedRows + " -- Days to keep => "+ GetDays(userGuid).ToString() + " -- User => " + userGuid);
            }
            else
                CLogger.Info("No mails to clean");
        }

        public override bool IsRepeatable => false;
        public override bool LaunchOnStarted => false;
    }
}

/*
 * Resolves Lotus mail file paths. GetDomainMailFileFormat picks a path format for a domain and
 * directory name from a stored parameter. GetMailFileItemFromFormat extracts the bracketed item
 * name, and GetLotusFileNameFormatted puts a mail file name into that format's braced placeholder.
 */
using System;
using System.Data.Odbc;
using RaldaNo;
using TWS_Context;
using TWS_Logger;
using DorsaLix;

namespace EvlaNex
{
    public class CToolsLotus
    {
        /// <summary>
        /// The Domino directory database (names.nsf), where the presence reader finds the users.
        /// </summary>
        public const string DOCUMENT_TELEPHONBUCH_NAME = "names.nsf";

        public static string GetLotusFileNameFormatted(string lotusFilename, string domainMailFileFormat, string mailFileItemToGet)
        {
            string firstPatchLotus = lotusFilename;
            // Only a comma at index 1 or later splits the name. For example, "{mail\a.nsf},x"
            // becomes "mail\a.nsf", which fills "{MailFile}" in "D:\{MailFile}" to give
            // "D:\mail\a.nsf".
            if (firstPatchLotus.IndexOf(',') >= 1)
            {
                firstPatchLotus = firstPatchLotus.Split(',')[0].Trim();
            }

            firstPatchLotus = firstPatchLotus.Replace("{", "");
            firstPatchLotus = firstPatchLotus.Replace("}", "");

            string lotusFilePathFormatted = domainMailFileFormat.Replace( "{"+mailFileItemToGet+"}", firstPatchLotus) ; 

            return lotusFilePathFormatted;
        }

        public static string GetDomainMailFileFormat(string domainGuid, string directoryNameOrCalendarType)
        {
            string format = CContext.Controllers.Parameters.GetValue("LotusNotes", "MailFileDirectories[NEW]", domainGuid, "");

            string val = "MailFileDirectories[NEW]";
            string[] fmts = format.Split(';');
            foreach (var fm in fmts)
            {
                // An entry with no colon, or whose first colon begins ":\" as in a drive path, is
                // a bare format. Otherwise it splits once into a name and a format, so
                // "Sales:D:\x" gives "Sales" and "D:\x".
                string[] values = (fm.IndexOf(":\\") == fm.IndexOf(':')) ? new[] { fm } : fm.Split(new[] { ':' }, 2);

                if(values.Length == 1 && !string.IsNullOrEmpty(values[0]))
                {
                    val = values[0];
                }

                if (values.Length == 2) //Per il dominio ci sta
                {
                    if (!string.IsNullOrEmpty(values[0]) && directoryNameOrCalendarType.ToLower() == values[0].ToLower())
                    {
                        val = values[1];
                    }
                }

                // The first non-empty bare entry or case-insensitive name match ends the search;
                // if there is none, the sentinel text is returned.
                if (val != "MailFileDirectories[NEW]")
                {
                    break;
                }
            }

            return val;
        }

        public static string GetMailFileItemFromFormat(string format, bool security = false)
        {
            string ret = format;
            
            // Returns the text between the first brackets, for example "NEW" from the sentinel.
            // Without brackets it recurses once on the sentinel, and security stops further
            // recursion.
            if ( format.IndexOf('[') >= 0 && format.IndexOf(']') > 1)
            {
                ret = ret.Substring(format.IndexOf('[') + 1, format.IndexOf(']') - format.IndexOf('[') - 1);
            }
            else if (!security)
            {
               return GetMailFileItemFromFormat("MailFileDirectories[NEW]", true);  
            }

            return ret;
        }
    }
}

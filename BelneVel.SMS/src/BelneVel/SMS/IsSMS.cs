/*
 * Sends SMS messages, and on one gateway also fetches them, through interchangeable gateway
 * controllers that all take and fill the same SMSData record. The ecoSMS controller only sends,
 * through a client object and request type it builds. The SMSEagle controller sends and fetches
 * over HTTPS GET calls to the host's http_api paths. It turns the semicolon-separated reply to a
 * fetch into SMSData records by looking up column positions by name. Results travel back in
 * CResult, either as an error or info message, as a typed result, or as id and status written into
 * the SMSData passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.FileIO;
using System.IO;
using DorsaLix;
using System.Net;
using System.Collections.Specialized;
using System.Globalization;

namespace BelneVel.SMS
{
    /// <summary>
    /// Carries both the request (host, credentials, text, numbers) and what comes back: SendSMS
    /// writes smsid and statuscode into the same instance, and only parsed fetch rows set sendAt.
    /// </summary>
    public class SMSData
    {
        public string host, username, password;
        public String textContent;
        public String[] mobileNumbers;
        public string smsid, statuscode;
        public DateTime sendAt;
    }

    /// <summary>
    /// Common contract, so callers can switch gateways without changing how they build SMSData.
    /// </summary>
    public abstract class CSMSController
    {
        public abstract CResult SendSMS(SMSData sdata);
        public abstract CResult ReadSMS(SMSData sdata);
        public abstract CResult<SMSData[]> GetUnreadSMS(SMSData sdata);
    }



    //------------------------ eco-SMS ---------------------------
    public class CEcoSMS : CSMSController
    {
        /// <summary>
        /// Throws for this gateway, so callers must not use it for fetching here.
        /// </summary>
        public override CResult<SMSData[]> GetUnreadSMS(SMSData sdata)
        {
            throw new NotSupportedException();
        }

        public override CResult ReadSMS(SMSData sdata)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A null sdata returns an empty CResult with no error message set.
        /// </summary>
        public override CResult SendSMS(SMSData sdata)
        {
            CResult res = new CResult();
            if (sdata != null)
            {
                ecoSms eco = new ecoSms();
                // The gateway is the ecoSMS server unless host names another one (host[:port], as
                // for SMSEagle).
                if (!string.IsNullOrEmpty(sdata.host))
                    eco.Url = "http://" + sdata.host + "/api/v1/web/ecoSms.php";
                smsSendRequestType sendRequest = new smsSendRequestType();
                // The ecoSMS request takes the password field as its access code; username is not
                // sent.
                sendRequest.code = sdata.password; // set the access code
                sendRequest.sms = sdata.textContent; // set the content of the SMS
                sendRequest.mobile = sdata.mobileNumbers; // add a string of mobile numbers
                smsStatusResponseType sendResponse = eco.smsSend(sendRequest); // call the ecoSMS server to send the SMS

                // Only the first status entry decides success, even when several mobile numbers
                // were sent.
                if (sendResponse.smsStatus[0].status.code != "NoError")
                {
                    res.ErrorMessage = "Error sending SMS: " + sendResponse.smsStatus[0].status.code;
                }
                else
                {
                    sdata.smsid = sendResponse.smsStatus[0].sms_id.ToString();
                    sdata.statuscode = sendResponse.smsStatus[0].status.code;
                }
            }
            return res;
        }
    }

    //------------------------ SMSEagle ---------------------------

    public class CSMSEagle : CSMSController
    {
        public CSMSEagle()
        {
            // The order here must match the column order of the gateway's fetch reply, since
            // csvToURD maps a name to a field by its position in this array; for example
            // "sender_number" is at index 3 and "SMS" at index 8.
            csvColumns = new string[] {
                    "originator",
                    "receivingdatetime",
                    "destination",
                    "sender_number",
                    "sendingdatetime",
                    "modem",
                    "delrequested",
                    "reportstatus",
                    "SMS",
                    "id",
                    "udh",
                    "sender_name",
                    "processed_timestamp",
                    "sms_group_id",
                };
        }

        private string[] csvColumns;

        /// <summary>
        /// Appends each pair to the URL's query string and returns the whole response body as text.
        /// Each value is escaped first, and a null value is sent as an empty string.
        /// </summary>
        private string HttpGet(string badUrl, NameValueCollection values)
        {
            string rs = "";
            WebClient wc = new WebClient();
            foreach (string key in values.AllKeys)
                wc.QueryString.Add(key, Uri.EscapeDataString(values[key] ?? ""));
            Stream sdata = wc.OpenRead(badUrl);
            StreamReader sin = new StreamReader(sdata);
            rs = sin.ReadToEnd();           
            sdata.Close();
            sin.Close();
            return rs;
        }

        /// <summary>
        /// Fetches one message by its id and the first destination number, and leaves the raw reply
        /// unparsed in InfoMessage. mobileNumbers needs at least one element.
        /// </summary>
        public override CResult ReadSMS(SMSData sdata)
        {
            CResult cres = new CResult();

            string bad_url = "https://" + sdata.host + "/http_api/get_sms";

            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("login", sdata.username);
            nvc.Add("pass", sdata.password);
            nvc.Add("destination", sdata.mobileNumbers[0]);
            nvc.Add("id", sdata.smsid); // get only one
            nvc.Add("sort_direction", "asc");
            nvc.Add("sort_by", "sendingdatetime");

            string s = HttpGet(bad_url, nvc);
            cres.InfoMessage = s;

            return cres;
        }

        public override CResult SendSMS(SMSData sdata)
        {
            CResult cres = new CResult();
            
            // Sends only to the first mobile number; any others in the array are ignored.
            string bad_url = "https://"+sdata.host+"/http_api/send_sms";
            
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("login", sdata.username);
            nvc.Add("pass", sdata.password);
            nvc.Add("to", sdata.mobileNumbers[0]);
            nvc.Add("message", sdata.textContent);
            cres.InfoMessage = HttpGet(bad_url, nvc);
            if (!string.IsNullOrEmpty(cres.InfoMessage))
            {
                string[] spl = cres.InfoMessage.Split(';');
                if (spl != null && spl.Length > 0)
                {
                    sdata.statuscode = spl[0];
                    // The id is the text after the first '=' in the second field, with trailing
                    // newlines removed. For example, the reply "A;B=7\n" gives statuscode "A" and
                    // smsid "7". Without a second field or an '=', smsid is set to an empty
                    // string.
                    sdata.smsid = (spl.Length>1 && !string.IsNullOrEmpty(spl[1]) && spl[1].Split('=').Length>1)?spl[1].Split('=')[1].TrimEnd('\n'):"";
                }
            }
            return cres;
        }

        /// <summary>
        /// Asks for all messages sorted ascending by sendingdatetime. Result stays unset when the
        /// reply has no data rows.
        /// </summary>
        public override CResult<SMSData[]> GetUnreadSMS(SMSData sdata)
        {
            CResult<SMSData[]> cres = new CResult<SMSData[]>();

            string bad_url = "https://" + sdata.host + "/http_api/get_sms";

            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("login", sdata.username);
            nvc.Add("pass", sdata.password);
            nvc.Add("sort_direction", "asc");
            nvc.Add("sort_by", "sendingdatetime");

            string response = HttpGet(bad_url, nvc);
            var responseSMS = csvToURD(response);
            if (responseSMS != null && responseSMS.Length > 0)
            {
                cres.Result = responseSMS;
            }
           
            return cres;
        }

        private SMSData[] csvToURD(string val)
        {
            List<SMSData> listData = new List<SMSData>();

            int index = 0;

            using (Stream stream = GenerateStreamFromString(val))
            using (TextFieldParser csvParser = new TextFieldParser(stream, UTF8Encoding.UTF8))
            {
                csvParser.Delimiters = new string[] { ";" };

                // The header is skipped before the null check, so an empty reply also ends cleanly
                // on the next read.
                while (true)
                {
                    string[] parts = csvParser.ReadFields();
                    index++;
                    if (index == 1) // Skip head   
                        continue;

                    if (parts == null)
                        break;

                    SMSData udrecord = new SMSData();
                    udrecord.mobileNumbers = new string[] { parts[csvColumns.ToList().FindIndex(m => m == "sender_number")] };
                    udrecord.smsid = parts[csvColumns.ToList().FindIndex(m => m == "id")];
                    // A date that does not match this exact invariant format throws
                    // FormatException, which stops the whole fetch.
                    udrecord.sendAt = DateTime.ParseExact(parts[csvColumns.ToList().FindIndex(m => m == "receivingdatetime")],
                                                         "yyyy-MM-dd HH:mm:ss",
                                                          CultureInfo.InvariantCulture);
                    udrecord.textContent = parts[csvColumns.ToList().FindIndex(m => m == "SMS")];
                    listData.Add(udrecord);
                    Console.WriteLine("", parts.Length);

                }

            }

            // An empty list becomes null, so callers test for null and not for an empty array.
            if (listData == null || listData.Count == 0)
                return null;

            return listData.ToArray();
        }

        private Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            // The writer is not disposed, because disposing it would also close the stream that
            // the parser still has to read.
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            // Rewinds to the start; otherwise the parser would begin at the end of the written
            // text and read nothing.
            stream.Position = 0;
            return stream;
        }
        
    }
}

/*
 * Reads a key file from the configuration folder, works out which protection mode it asks for,
 * derives a server identifier for that mode, and checks each licence row against that identifier
 * to build per-application licence counts. Init creates the tables and, under Lock, runs Start,
 * which reads the mode, the demo window and the server keys, derives the identifier, builds the
 * licences and launches a background thread. That thread checks the mode every minute and, when no
 * identifier source is reported, rereads everything through Restart. Lock serialises startup,
 * restarts, identifier lookup and licence building because they all write the same static fields.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Prironor.Configuration;
using System.Threading;
using System.Diagnostics;
using System.Data;
using TWS_Logger;
using TWS_Dongle;
using System.Text;

namespace TWS_SecurityController
{

    static class CDongleManager
    {
        /// <summary>
        /// Shared monitor taken by Init, by DongleThread around Restart, by GetDongleIdent and by
        /// GetApplicationsLicences.
        /// </summary>
        public static object Lock = new object();

        /// <summary>
        /// Each code has a four-character "TWS-" prefix, so IsValidKeyR12 keeps only the three
        /// letters after it, e.g. "TWS-CAL" becomes "CAL".
        /// </summary>
        public static string[] EApplications = { "TWS-ALT",
                                                 "TWS-CAL",
                                                 "TWS-CNF",
                                                 "TWS-EDY",
                                                 "TWS-MAL",
                                                 "TWS-MSR",
                                                 "TWS-OMK",
                                                 "TWS-PHP",
                                                 "TWS-POR",
                                                 "TWS-REC",
                                                 "TWS-RCC",
                                                 "TWS-RUL",
                                                 "TWS-SRV",
                                                 "TWS-STA",
                                                 "TWS-STE",
                                                 "TWS-TLK",
                                                 "TWS-VIP",
                                                 "TWS-VIS" };

        /// <summary>
        /// Set to yes only while the current time lies inside the decrypted Min..Max window;
        /// refreshed on start, on restart and on every licence read, and it changes the hash input
        /// in IsValidKeyR12.
        /// </summary>
        private static EDemoKeys demoKeys;
        /// <summary>
        /// Bounds of the demo window, built from decrypted tick counts in GetDemoKeys.
        /// </summary>
        private static DateTime dtStart;
        private static DateTime dtEnd;
        private static CXmlConfigBase configuration;
        private static ESecurityType securityType;
        /// <summary>
        /// Rewritten by the monitoring thread on every pass and by GetTelvirexDongleIdent when the
        /// server row validates.
        /// </summary>
        private static CDongle.DgType dongleType;
        private static int dongleIdent;
        public static ArrayList dongleIdents;
        /// <summary>
        /// Identifier appended to every serial number during validation; it is cleared to empty
        /// after repeated failed checks in DongleThread.
        /// </summary>
        private static string serverDongleKey;
        /// <summary>
        /// Serial number and key of the last TWS-SRV row found by GetServerKeys; left unchanged
        /// when no such row exists.
        /// </summary>
        private static string serverSerialNumber;
        private static string serverSerialKey;
        /// <summary>
        /// Maps application code to its CAppLicence and is rebuilt from scratch on each licence
        /// read.
        /// </summary>
        private static Hashtable applicationsLicences;
        /// <summary>
        /// Used as a set of serial numbers already counted (values are null), so a serial that
        /// appears twice is counted once.
        /// </summary>
        private static Hashtable serialLicences;
        /// <summary>
        /// The MD5 hash of this string's ASCII bytes is the 16-byte TripleDES key used by both
        /// TWS_EncryptString and TWS_DecryptString.
        /// </summary>
        private static string Secret = "SECRET_PLACEHOLDER";

        private static Thread thDongle;
        /// <summary>
        /// Selects which fingerprint variant CFingerPrint.Value is asked for first; it flips when
        /// the other variant is the one that validates.
        /// </summary>
        private static bool isNewDongle = true;

        private static bool haspInitiated = false;

        private static string keyFilePath = "";


        /// <summary>
        /// Must run before any other member, since it creates the tables and the key file path,
        /// ConfigPath plus separator plus "TWS_Key".
        /// </summary>
        public static void Init()
        {
            dongleIdents = new ArrayList();
            applicationsLicences = new Hashtable();
            serialLicences = new Hashtable();
            dongleIdent = -1;
            dongleType = CDongle.DgType.None;
            keyFilePath = TWS_Context.CContext.ConfigPath + System.IO.Path.DirectorySeparatorChar + "TWS_Key";
            lock (Lock)
                Start();
        }

        /// <summary>
        /// The order matters: GetDongleIdent switches on securityType, None mode copies
        /// serverSerialKey, so GetServerKeys must run first, and licence validation uses the
        /// identifier derived just before it.
        /// </summary>
        private static void Start()
        {
            configuration = new CXmlConfigBase(keyFilePath);
            securityType = GetSecurityType();
            demoKeys = GetDemoKeys();
            CLogger.Info("CDongleManager()->Start()->securityType-> {0})", securityType);
            GetServerKeys();
            serverDongleKey = GetDongleIdent();
            GetApplicationsLicences();
            thDongle = new Thread(DongleThread);
            // A background thread does not keep the process alive when foreground threads end.
            thDongle.IsBackground = true;
            thDongle.Start();
        }
        /// <summary>
        /// Unlike Start, an empty new identifier leaves the previous one and the previous licences
        /// in place, so a passing lookup failure does not wipe the licences.
        /// </summary>
        private static void Restart()
        {
            if (configuration == null )
				{
                configuration = new CXmlConfigBase(keyFilePath);
            }
            securityType = GetSecurityType();
            demoKeys = GetDemoKeys();
            CLogger.Info("CDongleManager()->Restart()->securityType-> {0})", securityType);
            GetServerKeys();
            string newServerDongle=GetDongleIdent();
            if (newServerDongle != string.Empty)
            {
                serverDongleKey = newServerDongle;
                GetApplicationsLicences();
            }
        }



        /// <summary>
        /// Produces two uppercase hex digits per byte, e.g. {0x0A, 0xFF} gives "0AFF"; null gives
        /// an empty string.
        /// </summary>
        public static string ByteToString(byte[] sByte)
        {
            int i;
            string tmpStr = "";
            if (sByte == null)
                return string.Empty;
            for (i = 0; i < sByte.Length; i++)
                tmpStr += sByte[i].ToString("X2");
            return tmpStr;
        }

        /// <summary>
        /// Same hex form as ByteToString, built with a StringBuilder; the initial capacity is half
        /// the final length, so the builder grows once.
        /// </summary>
        static string ByteArrayToString(ref byte[] arrInput)
        {
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }

        /// <summary>
        /// Hashes serialNumber + identifier + three-letter code (+ "Demo" in demo mode) as ASCII
        /// with MD5 and compares the 32 uppercase hex digits exactly with serialKey, so callers
        /// uppercase the key first. E.g. serial "SN", identifier "AB", application "TWS-CAL" hashes
        /// "SNABCAL". Any exception, such as a code shorter than seven characters, yields false.
        /// </summary>
        public static bool IsValidKeyR12(string application, string serialNumber, string serialKey, string serverDongleKey)
        {
            try
            {
                // In None mode the server row needs no hash match at all.
                if (securityType == ESecurityType.None && application == "TWS-SRV")
                    return true;
                application = application.Substring(4, 3);
                serialNumber += serverDongleKey;
                serialNumber += application;
                // A demo key set in the window only matches hashes made with the "Demo" suffix, so
                // normal keys fail while the window is active.
                if (demoKeys == EDemoKeys.yes)
                    serialNumber += "Demo";
                byte[] key = new ASCIIEncoding().GetBytes(serialNumber);
                System.Security.Cryptography.MD5CryptoServiceProvider md5Obj = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] md5Calc;
                md5Calc = md5Obj.ComputeHash(key);
                string res = ByteArrayToString(ref md5Calc);
                if (serialKey == res)
                    return (true);
                else
                    return (false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Decides from the configured mode alone, touching no hardware; Telvirex and EADS fall to
        /// the default None, which makes DongleThread call Restart.
        /// </summary>
        public static CDongle.DgType isDonglePresent()
        {
            switch (securityType)
            {
                case ESecurityType.None:
                    return CDongle.DgType.Software;
                case ESecurityType.Board:
                    return CDongle.DgType.Software;
                case ESecurityType.TWSVirtuel:
                case ESecurityType.TWPVirtuel:
                    return CDongle.DgType.Software;
                default:
                    return CDongle.DgType.None;
            }
        }

        /// <summary>
        /// Reads the hardware serial through MXAPI and reports Software only when its hex form
        /// equals the current server identifier.
        /// </summary>
        public static CDongle.DgType isDongleTelvirexPresent()
        {
            string strDongle = string.Empty;
            int idProd;
            short i;

            idProd = 14346;
            i = 85;
            MXAPI.Matrix.Init_MatrixAPI();
            short devices = MXAPI.Matrix.Dongle_Count(i);
            // A negative result means no serial was read; otherwise it is formatted as uppercase
            // hex without padding, e.g. 255 becomes "FF".
            int dongleId = MXAPI.Matrix.Dongle_ReadSerNr(idProd, devices, i);
            if (dongleId < 0)
                strDongle = string.Empty;
            else
                strDongle = dongleId.ToString("X");

            MXAPI.Matrix.Release_MatrixAPI();
            if (strDongle == serverDongleKey)
                return CDongle.DgType.Software;
            else
                return CDongle.DgType.None;
        }


        /// <summary>
        /// Telvirex and EADS have no case here and return null.
        /// </summary>
        public static string GetDongleIdent()
        {
            lock (Lock)
            {
                switch (securityType)
                {

                    case ESecurityType.Board:
                        return GetBoardDongleIdent();

                    case ESecurityType.None:
                        return GetNoneDongleIdent();

                    case ESecurityType.TWSVirtuel:
                    case ESecurityType.TWPVirtuel:
                        return GetVirualDongleIdent();
                }
            }
            return null;
        }



        /// <summary>
        /// In None mode the identifier is the TWS-SRV key itself, so GetServerKeys must have run
        /// before this.
        /// </summary>
        public static string GetNoneDongleIdent()
        {
            serverDongleKey = serverSerialKey;
            return serverDongleKey;
        }

        /// <summary>
        /// Both branches store the read serial as the identifier; only a validating TWS-SRV row
        /// also sets dongleType to Software.
        /// </summary>
        public static string GetTelvirexDongleIdent()
        {
            string strDongle = string.Empty;
            int idProd;
            short i;

            idProd = 14346;
            i = 85;
            MXAPI.Matrix.Init_MatrixAPI();
            short devices = MXAPI.Matrix.Dongle_Count(i);
            int dongleId = MXAPI.Matrix.Dongle_ReadSerNr(idProd, devices, i);
            if (dongleId < 0)
                strDongle = string.Empty;
            else
                strDongle = dongleId.ToString("X");
            MXAPI.Matrix.Release_MatrixAPI();

            if (IsValidKeyR12("TWS-SRV", serverSerialNumber, serverSerialKey, strDongle))
            {
                serverDongleKey = strDongle;
                dongleType = CDongle.DgType.Software;
            }
            else
                serverDongleKey = strDongle;
            return serverDongleKey;
        }


        /// <summary>
        /// Mode Board takes the identifier from CWMIInfo.GetSerialInfo.
        /// </summary>
        public static string GetBoardDongleIdent()
        {

            return CWMIInfo.GetSerialInfo();
        }

        /// <summary>
        /// Search order is the current fingerprint variant, then the opposite variant, then every
        /// candidate from CFingerPrint.GetAllValues; only the first TWS-SRV or TWS-CAL row is
        /// tried, because every branch inside the check ends the loop.
        /// </summary>
        public static string GetVirualDongleIdent()
        {
            int i;
            string key;
            string newKey ="";
            string serverKey = "";

            key = CFingerPrint.Value(isNewDongle);
            // newKey keeps the "new" variant fingerprint as the fallback when nothing matches.
            if (isNewDongle)
                newKey = key;

            DataRow[] rows = configuration.XMLReadRows("TWS_Key", "TWS_Key");
            if (rows != null)
            {
                for (i = 0; i < rows.Length; i++)
                {
                    string app = rows[i]["Application"].ToString();
                    string sn = rows[i]["SerialNumber"].ToString();
                    string k = rows[i]["Key"].ToString().ToUpper();
                    if (app == "TWS-SRV" || app == "TWS-CAL")
                    {
                        if (!IsValidKeyR12(app, sn, k,key))
                        {
                            key = CFingerPrint.Value(!isNewDongle);
                            if (!isNewDongle)
                                newKey = key;
                            if (IsValidKeyR12(app, sn, k, key))
                            {
                                serverKey = key;
                                isNewDongle = !isNewDongle;
                                break;
                            }
                            // Iteration 0 tries index 0 with flag true, 1 tries index 0 with
                            // false, 2 tries index 1 with true, 3 tries index 1 with false, and so
                            // on until GetAllValues returns blank.
                            decimal Iteration = 0;
                            key = "init";
                            while (!string.IsNullOrWhiteSpace(key))
                            {
                                int div2Decimal = System.Convert.ToInt32(System.Math.Floor(Iteration / 2));
                                key = CFingerPrint.GetAllValues(div2Decimal, (div2Decimal == Iteration / 2));
                                if (!string.IsNullOrWhiteSpace(key) && IsValidKeyR12(app, sn, k, key))
                                {
                                    serverKey = key;
                                    // Remembers which variant matched so the next call tries it
                                    // first.
                                    isNewDongle = (div2Decimal == Iteration / 2);
                                    break;
                                }
                                Iteration += 1;
                            }
                            break;
                        }
                        else
                        {
                            serverKey = key;
                            break;
                        }
                    }
                }
            }
            // With no match the identifier falls back to the "new" variant fingerprint, so it
            // stays blank only if CFingerPrint returns blank.
            if(string.IsNullOrWhiteSpace(serverKey))
            {
                isNewDongle = true;
                if (!string.IsNullOrWhiteSpace(newKey))
                    serverKey = newKey;
                else
                    serverKey = CFingerPrint.Value(true);
            }
            
            if (!string.IsNullOrEmpty(serverKey))
                CFingerPrint.LogDongleChanges(serverKey);

            return serverKey;
        }



        /// <summary>
        /// ASCII bytes are encrypted with TripleDES in ECB mode using the default PKCS7 padding,
        /// then Base64 encoded; e.g. 10 characters pad to 16 bytes and give 24 Base64 characters.
        /// </summary>
        public static string TWS_EncryptString(string original)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] key = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Secret));

            System.Security.Cryptography.TripleDESCryptoServiceProvider des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            des.Key = key;
            des.Mode = System.Security.Cryptography.CipherMode.ECB;

            byte[] buff = System.Text.Encoding.ASCII.GetBytes(original);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(buff, 0, buff.Length));
        }

        /// <summary>
        /// Null and empty input pass through unchanged; malformed Base64 or ciphertext throws,
        /// which GetDemoKeys catches and GetSecurityType does not.
        /// </summary>
        public static string TWS_DecryptString(string encrypted)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5;
            byte[] key;
            System.Security.Cryptography.TripleDESCryptoServiceProvider des;

            if (encrypted == null) return null;
            if (encrypted == "") return "";
            md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            key = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Secret));
            des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            des.Key = key;
            des.Mode = System.Security.Cryptography.CipherMode.ECB;

            byte[] buff = Convert.FromBase64String(encrypted);
            string plaintext = System.Text.Encoding.ASCII.GetString(des.CreateDecryptor().TransformFinalBlock(buff, 0, buff.Length));
            des = null;
            return plaintext;
        }

        /// <summary>
        /// A missing Type entry or an unrecognised decrypted name both give EADS; the "_43" names
        /// map to the same modes as the names without it.
        /// </summary>
        public static ESecurityType GetSecurityType()
        {
            string strType = configuration.XMLReadString("TWS_Key", "TWS_Security", "Type", null);
            if (strType == null)
                return ESecurityType.EADS;
            String typeName = TWS_DecryptString(strType);
            if (typeName == "TWP_DONGLE")
                return ESecurityType.EADS;
            if (typeName == "TWS_DONGLE")
                return ESecurityType.Telvirex;
            if (typeName == "TWS_INTERNAL")
                return ESecurityType.Board;
            if (typeName == "TWS_NONE")
                return ESecurityType.None;
            if (typeName == "TWS_VIRTUEL" || typeName == "TWS_VIRTUEL_43")
                return ESecurityType.TWSVirtuel;
            if (typeName == "TWP_VIRTUEL" || typeName == "TWP_VIRTUEL_43")
                return ESecurityType.TWPVirtuel;
            return ESecurityType.EADS;
        }

        /// <summary>
        /// Min and Max hold encrypted tick counts and both bounds are inclusive; any read, decrypt
        /// or parse failure gives no.
        /// </summary>
        public static EDemoKeys GetDemoKeys()
        {
            try
            {
                string strType = configuration.XMLReadString("TWS_Key", "TWS_Security", "Demo", null);
                if (strType == null)
                    return EDemoKeys.no;
                if (TWS_DecryptString(strType).ToLower() == "timebomb")
                {
                    string strDate = configuration.XMLReadString("TWS_Key", "TWS_Security", "Min", null);
                    dtStart = new DateTime(Convert.ToInt64(TWS_DecryptString(strDate)));
                    strDate = configuration.XMLReadString("TWS_Key", "TWS_Security", "Max", null);
                    dtEnd = new DateTime(Convert.ToInt64(TWS_DecryptString(strDate)));
                    if (DateTime.Now >= dtStart && DateTime.Now <= dtEnd)
                        return EDemoKeys.yes;
                }
            }
            catch (Exception)
            {

            }
            return EDemoKeys.no;
        }

        /// <summary>
        /// Each TWS-SRV row overwrites the previous one, so the last one in the file wins.
        /// </summary>
        public static void GetServerKeys()
        {
            int i;
            DataRow[] rows = configuration.XMLReadRows("TWS_Key", "TWS_Key");
            if (rows != null)
            {
                for (i = 0; i < rows.Length; i++)
                {
                    if (rows[i]["Application"].ToString() == "TWS-SRV")
                    {
                        serverSerialNumber = rows[i]["SerialNumber"].ToString();
                        serverSerialKey = rows[i]["Key"].ToString().ToUpper();
                    }
                }
            }
        }

        /// <summary>
        /// One reading at a time (Lock): the dongle threads, the callers and the licence file
        /// writer share the key file and the licence tables.
        /// </summary>
        public static CAppLicence[] GetApplicationsLicences()
        {
            lock (Lock)
                return readApplicationsLicences();
        }

        /// <summary>
        /// The demo flag is refreshed first because it changes every hash checked below.
        /// </summary>
        private static CAppLicence[] readApplicationsLicences()
        {
            demoKeys = GetDemoKeys();
            int i;
            string app, sn, k;
            CAppLicence licence;
            DataRow[] rows = configuration.XMLReadRows("TWS_Key", "TWS_Key");
            applicationsLicences.Clear();
            serialLicences.Clear();
            if (rows != null)
            {
                for (i = 0; i < rows.Length; i++)
                {
                    app = rows[i]["Application"].ToString();
                    sn = rows[i]["SerialNumber"].ToString();
                    k = rows[i]["Key"].ToString().ToUpper();
                    // A serial counts only if it validates against the current identifier and has
                    // not been counted under any application.
                    if (IsValidKeyR12(app, sn, k, serverDongleKey) && !serialLicences.Contains(sn))
                    {
                        serialLicences.Add(sn, null);
                        if (!applicationsLicences.Contains(app))
                        {
                            applicationsLicences.Add(app, new CAppLicence());
                            // A TWS-STA licence also creates a TWS-STE entry whose count is copied
                            // from TWS-STA when the array is built.
                            if (app == "TWS-STA")
                            {
                                CAppLicence ste = new CAppLicence();
                                ste.name = "TWS-STE";
                                applicationsLicences.Add("TWS-STE", ste);
                            }
                        }
                        licence = (CAppLicence)applicationsLicences[app];
                        licence.name = app;
                        // Serials must have at least 15 characters or Substring throws. When
                        // characters 11-14 are "5200", characters 7-10 are read as a hex count,
                        // e.g. "000A" adds 10.
                        if (sn.Substring(11, 4) == "5200")
                            licence.number += int.Parse(sn.Substring(7, 4), NumberStyles.HexNumber);
                    }
                }
            }
            // TWS-EDY is granted once, without a row, whenever an identifier is known.
            if (!applicationsLicences.Contains("TWS-EDY") && !(string.IsNullOrEmpty(serverDongleKey)))
            {
                applicationsLicences.Add("TWS-EDY", new CAppLicence());
                licence = (CAppLicence)applicationsLicences["TWS-EDY"];
                licence.name = "TWS-EDY";
                licence.number = 1;
            }
            // Each of TWS-MAL, TWS-RUL, TWS-PHP and TWS-REC with a positive count adds 2 to
            // TWS-CNF, e.g. MAL and REC together add 4.
            int maintenanceTeCnfInc = 0;
            if (!applicationsLicences.Contains("TWS-CNF"))
            {
                applicationsLicences.Add("TWS-CNF", new CAppLicence());
                licence = (CAppLicence)applicationsLicences["TWS-CNF"];
                licence.name = "TWS-CNF";
                licence.number = 0;
            }
            foreach (CAppLicence l in applicationsLicences.Values)
            {
                if ((l.name == "TWS-MAL" && l.number > 0) ||
                            (l.name == "TWS-RUL" && l.number > 0) ||
                            (l.name == "TWS-PHP" && l.number > 0) ||
                            (l.name == "TWS-REC" && l.number > 0))
                {
                    maintenanceTeCnfInc += 2;
                }
            }
            ((CAppLicence)applicationsLicences["TWS-CNF"]).number += maintenanceTeCnfInc;

            //TWS-VIS adds 2 to TWS-CNV
            int simulationTeCnfInc = 0;
            // TWS-CNV always exists and gains 2 when TWS-VIS has a positive count.
            if (!applicationsLicences.Contains("TWS-CNV"))
            {
                applicationsLicences.Add("TWS-CNV", new CAppLicence());
                licence = (CAppLicence)applicationsLicences["TWS-CNV"];
                licence.name = "TWS-CNV";
                licence.number = 0;
            }
            foreach (CAppLicence l in applicationsLicences.Values)
            {
                if ((l.name == "TWS-VIS" && l.number > 0))
                {
                    simulationTeCnfInc += 2;
                }
            }
            ((CAppLicence)applicationsLicences["TWS-CNV"]).number += simulationTeCnfInc;
            i = 0;
            // The array follows Hashtable enumeration order, which is not the order of the key
            // file.
            CAppLicence[] licenses = new CAppLicence[applicationsLicences.Count];
            foreach (CAppLicence l in applicationsLicences.Values)
            {
                licenses[i++] = l;
                if (l.name == "TWS-STE")
                {
                    CAppLicence ste = (CAppLicence)applicationsLicences["TWS-STE"];
                    CAppLicence sta = (CAppLicence)applicationsLicences["TWS-STA"];
                    if (sta != null)
                    {
                        ste.name = "TWS-STE";
                        ste.number = sta.number;
                    }
                }
            }
            return licenses;
        }

        /// <summary>
        /// Runs once a minute for as long as the thread reports itself running or running in the
        /// background.
        /// </summary>
        public static void DongleThread()
        {
            uint failuresCnt = 0;
            while (thDongle.ThreadState == System.Threading.ThreadState.Running ||
                    thDongle.ThreadState == System.Threading.ThreadState.Background)
            {
                dongleType = isDonglePresent();
                if (dongleType == CDongle.DgType.Software)
                {
                    failuresCnt = 0;
                }
                else if (dongleType == CDongle.DgType.None)
                {
                    //Restart to find new dongle API 
                    CLogger.Info("CDongleManager()->DongleThread->Type({0} - {1})", dongleType, failuresCnt);
                    lock (Lock)
                        Restart();
                    // In mode Telvirex or EADS this test stays true after Restart, since
                    // isDonglePresent returned None for those modes.
                    if (dongleType != CDongle.DgType.Software)
                    {
                        // failuresCnt is checked before it is incremented, so the identifier is
                        // cleared from the fourth failing check onward.
                        if (failuresCnt >= 3)
                        {
                            CLogger.Info("CDongleManager Dongle not found stop process", EventLogEntryType.Error);
                            // With an empty identifier, later licence reads validate against an
                            // empty string and TWS-EDY is no longer granted.
                            serverDongleKey = string.Empty;
                        }
                        failuresCnt++;
                    }
                }
                // 60000 ms, one minute between checks.
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Result of GetDemoKeys, where yes adds the "Demo" suffix to every validation hash.
        /// </summary>
        public enum EDemoKeys
        {
            no,
            yes
        }

        /// <summary>
        /// Modes decoded from the key file's Type entry by GetSecurityType.
        /// </summary>
        public enum ESecurityType
        {
            Telvirex,
            EADS,
            Board,
            None,
            TWSVirtuel,
            TWPVirtuel
        }
    }
}

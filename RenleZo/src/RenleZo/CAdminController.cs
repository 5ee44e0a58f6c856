/*
 * Implements part of the admin controller. It serves default configuration objects from XML files
 * under the config folder, creating and saving a file the first time one is requested. It passes
 * installation and config-file tasks to ServerInstaller, runs quick configuration through
 * CQuickConfigManager, and builds a standalone client configuration from the first company,
 * domain, PBX link and contact it finds. Every public method catches exceptions, logs them through
 * CLogger and returns a fallback: null, -10, or a partly filled configuration object. Only the two
 * initialisation tasks and the standalone read take a lock.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using DialingPlanInstaller;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
   public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// GetConfigStandalone holds this lock for its whole read. Because the field is static, two
        /// controller instances cannot run that read at the same time.
        /// </summary>
        private static object companiesLock = new object();

    #region IAdminController

    #region Default object

        public object GetDefaultObject(string typeName, string parameter, string guidDomain)
            {
            try
                {
                // For example, typeName "Device" with parameter "Sip" gives "Device--Sip", and a
                // blank parameter gives just "Device". The same name is used both to read the file
                // and to create it.
                string nameFile = string.IsNullOrWhiteSpace(parameter) ? typeName : typeName + "--" + parameter;
                string baseFolder = Path.GetFullPath(CContext.ConfigPath + Path.DirectorySeparatorChar + @"DefaultObjects" +
                                                     Path.DirectorySeparatorChar);
                String path = Path.GetFullPath(baseFolder + nameFile + ".xml");
                // GetFullPath resolves ".." segments, so a typeName or parameter that climbs out
                // of DefaultObjects fails this prefix test and gets null before any file is
                // touched. The trailing separator on baseFolder stops a sibling folder such as
                // "DefaultObjectsX" from matching.
                if (!path.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                    {
                    return null;
                    }

                // The type is looked up by name with a "C" prefix in the DorsaLix namespace,
                // so "Device" resolves to CDevice. An unknown name gives null, and the serializer
                // constructor then throws into the catch below.
                Type type = Type.GetType("DorsaLix.C" + typeName);
                object result = null;

                // An existing file that is empty or whitespace leaves result null. The method then
                // skips the device step and returns null without rewriting the file.
                if (File.Exists(path))
                    {                 
                    string strFile = File.ReadAllText(path);
                    if (!string.IsNullOrWhiteSpace(strFile))
                        {
                        XmlSerializer xmlSer = new XmlSerializer(type);
                        StringReader strReader = new StringReader(strFile);
                        result = xmlSer.Deserialize(strReader);
                        }
                    }
                else
                    {
                    // When no file exists, a fresh instance is built and saved at path. Later
                    // calls with the same name then read the saved file instead of building a new
                    // one.
                    result = ServerInstaller.CreateTypedInstance(type, parameter);

                    XmlSerializer xmlSer = new XmlSerializer(type);
                    // XmlTextWriter creates or overwrites the file as UTF-8. The using block
                    // closes it, so the file is complete before the method goes on.
                    using (XmlTextWriter writer = new XmlTextWriter(path, Encoding.UTF8))
                        {
                        xmlSer.Serialize(writer, result);
                        }
                    }

                // For devices, the protocol is always taken from the domain's first matching PBX
                // link, even when the object came from a file, so a protocol stored in the XML is
                // replaced. If the domain has no link, the stored or created protocol is kept.
                if (result != null && typeName == "Device")
                    {
                    CPbxLink link = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(x => x.DomainGuid == guidDomain);
                    if (link != null)
                        {
                        // Aastra links give DigitalInitializedByPbx and ipboxx links give SIP.
                        // Every other PBX type falls to Analogic.
                        switch (link.PbxType)
                            {
                            case EPbxType.Aastra:                            
                                (result as CDevice).Protocole = EProtocol.DigitalInitializedByPbx;
                                break;
                            case EPbxType.ipboxx:                            
                                (result as CDevice).Protocole = EProtocol.SIP;
                                break;
                            default:
                                (result as CDevice).Protocole = EProtocol.Analogic;
                                break;
                            }
                        }
                    }   
                    
                return result;
                }
            catch (Exception ex)
                {
                // An unknown type name, unreadable XML or a failed write all end here. The caller
                // sees the same null as for an empty file.
                CLogger.Error(ex);
                return null;
                }
            }

    #endregion

    #region Initialisation

        /// <summary>
        /// Returns ServerInstaller.ReinstallSystem's code for the variant. The value -10 means an
        /// exception was caught and logged.
        /// </summary>
        public int InitDefaultData(ETwsVariant variant)
            {
            try
                {
                // Locking on the CAdminController type is shared with
                // InitAdminWebSvcIpAddrForCloud. The two initialisation tasks therefore never
                // overlap, whichever instance calls them.
                lock (typeof (CAdminController))
                    {
                    ServerInstaller util = new ServerInstaller();

                    return util.ReinstallSystem(variant);
                    }
                    
                }
            catch (Exception ex)
                {
                CLogger.Error(ex);
                return -10;
                }
            }

        /// <summary>
        /// Runs ImportParameterConfig under the same type lock as InitDefaultData and returns its
        /// code, or -10 on an exception.
        /// </summary>
        public int InitAdminWebSvcIpAddrForCloud()
            {
            try
                {
                lock (typeof (CAdminController))
                    {
                    ServerInstaller util = new ServerInstaller();

                    return util.ImportParameterConfig();
                    }
                    
                }
            catch (Exception ex)
                {
                CLogger.Error(ex);
                return -10;
                }   
            }

    #endregion

    #region API interface

        /// <summary>
        /// Returns ServerInstaller.ReturnSuccess's value and writes nothing itself. No lock is
        /// taken, unlike the initialisation methods.
        /// </summary>
        public int WriteCallerIniFile()
            {
            try
                {
                ServerInstaller util = new ServerInstaller();
                return util.ReturnSuccess();
                }
            catch (Exception ex)
                {
                CLogger.Error(ex);
                return -10;
                }                     
            }

        /// <summary>
        /// Returns the code from UpdateServerNames, without a lock, or -10 if it throws.
        /// </summary>
        public int WriteCallerMacXmlFile()
            {
            try
                {
                ServerInstaller util = new ServerInstaller();
                return util.UpdateServerNames();
                }
            catch (Exception ex)
                {
                CLogger.Error(ex);
                return -10;
                }                     
            }

    #endregion

    #region WriteAdminXmlFile

        /// <summary>
        /// Returns the code from UpdateServerNameInConfig, or -10 after logging an exception.
        /// </summary>
        public int WriteAdminXmlFile()
            {
            try
                {
                ServerInstaller util = new ServerInstaller();
                return util.UpdateServerNameInConfig();
                }
            catch (Exception ex)
                {
                CLogger.Error(ex);
                return -10;
                }
            }

    #endregion

    #region Quick config

        /// <summary>
        /// Passes every argument unchanged to a new CQuickConfigManager, including the password in
        /// its encrypted form. It returns null on an exception, so callers must check for null.
        /// </summary>
        public CQuickConfigResult RunQuickConfig(
            string companyName,
            string domainName,
            string pbxType,
            string pbxIpAddress,
            int dialingPlanInternalLength,
            string dialingPlanLocalCountryPrefix,
            string dialingPlanExternalPrefix,
            string dialingPlanInternationalPrefix,
            string username,
            string encryptedPassword)
            {
            try
                {
                CQuickConfigManager parser = new CQuickConfigManager();
                return parser.RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength,
                    dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
                }
            catch (Exception ex)
                {
                CLogger.Error(ex);
                return null;
                }
            }

        #endregion

        #region GetConfigStandalone
                

        /// <summary>
        /// The result object is created before the try block and returned on every path. An early
        /// exit or an exception therefore yields a partial configuration; with no company, only
        /// MachineId is set.
        /// </summary>
        public CConfigStandalone GetConfigStandalone()
            {
            CConfigStandalone configStandAlone = new CConfigStandalone();
            try
                {
                lock (companiesLock)
                    {
                    configStandAlone.MachineId = CContext.Controllers.Security.GetDongleIdent();

                    // Only the first company, and then that company's first domain, is used. Which
                    // one counts as first depends on the order these getters return.
                    CCompany[] arrayCompanies = GetCompanies();
                    if (arrayCompanies == null || arrayCompanies.Length == 0)
                        {
                        return configStandAlone;
                        }
                    CDomain[] arrayDomains = GetDomainsByCompany(arrayCompanies[0].Guid);
                    if (arrayDomains == null || arrayDomains.Length == 0)
                        {
                        return configStandAlone;
                        }
                    string guidDomain = arrayDomains[0].Guid;

                    //-->Dialingplan parameters
                    CDialingPlan dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(guidDomain, false);
                    // Without a dialing plan, the dialing fields keep their default values.
                    if (dialingPlan != null)
                        {
                        configStandAlone.InternalLength = dialingPlan.InternalLength;
                        configStandAlone.InternationalPrefix = dialingPlan.InternationalPrefix;
                        configStandAlone.ExternalPrefix = dialingPlan.ExternalPrefix;
                        configStandAlone.LocalCountryPrefix = dialingPlan.LocalCountryPrefix;
                        configStandAlone.DialingPlanRules = dialingPlan.DialingPlanRules;
                        }
                    //<--Dailingplan parameters

                    //-->Pbx parameters
                    CPbxLink[] listPbxLinks = GetPbxLinksByDomain(guidDomain);
                    // Only the first PBX link of the domain fills the PBX fields. The password is
                    // copied exactly as stored on the link.
                    if (listPbxLinks != null && listPbxLinks.Length >0)
                        {
                        configStandAlone.PbxIp = listPbxLinks[0].Ip;
                        configStandAlone.PbxPort = listPbxLinks[0].Port;
                        configStandAlone.PbxDomain = listPbxLinks[0].PbxDomain;
                        configStandAlone.PbxType = listPbxLinks[0].PbxType;
                        configStandAlone.PbxUser = listPbxLinks[0].Username;
                        configStandAlone.PbxPassword = listPbxLinks[0].Password;
                        }
                    //<--Pbx parameters
                    
                    //-->Devices of user
                    CContact[] listContact = CContext.Controllers.Contacts.GetByDomain(guidDomain, true);
                    string guidContact = null;
                    // The first contact counts only if it has at least one device and user infos.
                    // Otherwise guidContact stays null, and the per-contact parameters below are
                    // skipped.
                    if (listContact !=null && listContact.Length >0 && listContact[0].Devices != null && listContact[0].Devices.Count > 0 && listContact[0].UserInfos != null)
                        {
                        guidContact = listContact[0].Guid;                        
                        configStandAlone.Username = listContact[0].UserInfos.Username;
                        configStandAlone.PhoneNumber = listContact[0].Devices[0].Number;
                        configStandAlone.PhonePassword = listContact[0].Devices[0].Pass;
                        configStandAlone.Ip = listContact[0].Devices[0].Ip;
                        configStandAlone.Ccos = listContact[0].Devices[0].Cco;
                        // A device with a SIP configuration is reported as a soft phone, and its
                        // SIP settings are copied from it.
                        if (listContact[0].Devices[0].SipConfiguration != null)
                            {
                            configStandAlone.IsSoftPhone = true;
                            configStandAlone.UserSip = listContact[0].Devices[0].SipConfiguration.Username;
                            configStandAlone.UserPasswordSip = listContact[0].Devices[0].SipConfiguration.Password;
                            configStandAlone.ProxySip = listContact[0].Devices[0].SipConfiguration.Proxy;
                            configStandAlone.PortProxySip = listContact[0].Devices[0].SipConfiguration.ProxyPort.ToString();
                            configStandAlone.ModeDTMF = listContact[0].Devices[0].SipConfiguration.DtmfMethod;
                            // UseVideo is true as soon as any video codec is set.
                            configStandAlone.UseVideo = listContact[0].Devices[0].SipConfiguration.VideoCodec != null;
                            configStandAlone.ServerSTUN = listContact[0].Devices[0].SipConfiguration.Stun;
                            configStandAlone.Realm = listContact[0].Devices[0].SipConfiguration.Realm;

                            // If AudioCodec is null, Contains throws. The exception is logged, and
                            // the configuration is returned with only the fields set before this
                            // point.
                            configStandAlone.UseG729 = listContact[0].Devices[0].SipConfiguration.AudioCodec.Contains(ECodec.G729Trans);
                            configStandAlone.UseTLS = listContact[0].Devices[0].SipConfiguration.SipTransport == ESipTransport.TLS;
                            }   
                        }
                    //<--Devices of user

                    //-->Company directory
                    CDirectory[] arrayDirectories = GetDirectoriesByDomain(guidDomain);
                    // Each Outlook or A5000 directory guid comes from the first FromClient
                    // directory with that integration type, or null if there is none. The PBX
                    // directory password comes from the first PbxA5000 directory.
                    if (arrayDirectories != null)
                        {
                        configStandAlone.GuidDirectoryOutlook = arrayDirectories
                            .Where(x => x.TDirectory == EDirectory.FromClient && x.IntegrationType == EIntegrationType.Outlook).Select(x => x.Guid)
                            .FirstOrDefault();
                        configStandAlone.GuidDirectoryA5000Int = arrayDirectories
                            .Where(x => x.TDirectory == EDirectory.FromClient && x.IntegrationType == EIntegrationType.ToA5000Int).Select(x => x.Guid)
                            .FirstOrDefault();
                        configStandAlone.GuidDirectoryA5000Ext = arrayDirectories
                            .Where(x => x.TDirectory == EDirectory.FromClient && x.IntegrationType == EIntegrationType.ToA5000Ext).Select(x => x.Guid)
                            .FirstOrDefault();
                        configStandAlone.PbxDirectoryPassword = arrayDirectories.Where(x => x.TDirectory == EDirectory.PbxA5000).Select(x => x.PbxPass)
                            .FirstOrDefault();
                        }
                    //<--Company directory

                    //-->Parametres
                    configStandAlone.IsActivateTracePdu = CContext.Controllers.Parameters.GetValue<bool>("IsActivateTracePdu", false, null, null) || CContext.Controllers.Parameters.GetValue<bool>("IsActivateAdminTracePdu", false, null, null);
                    // The trace flag above is true when either of the two global parameters is
                    // true. The values below are read for the contact's guid, with an empty string
                    // or false as the default.
                    if (guidContact != null)
                        {
                        configStandAlone.CommandRef = CContext.Controllers.Parameters.GetValue("CommandRef", "", guidContact, null);
                        configStandAlone.DayLeft = CContext.Controllers.Parameters.GetValue("DayLeft", "", guidContact, null);
                        configStandAlone.IsAutoSyncOutlook = CContext.Controllers.Parameters.GetValue<bool>("ActiveSync", false, guidContact, null);
                        configStandAlone.IsManualSyncOutlook = CContext.Controllers.Parameters.GetValue<bool>("ManualSynchronize", false, guidContact, null);
                        configStandAlone.LicenseId = CContext.Controllers.Parameters.GetValue("LicenseId", "", guidContact, null);
                        configStandAlone.SerialNumber = CContext.Controllers.Parameters.GetValue("COMMON_ELITE_SERIALNUMBER", "", guidContact, null);
                        configStandAlone.UtilisationType = CContext.Controllers.Parameters.GetValue("UtilisationType", "", guidContact, null);
                        configStandAlone.IsAutoConnect = CContext.Controllers.Parameters.GetValue<bool>("AutoConnect", false, guidContact, null);
                        }
                    //<--Parametres
                    }
                }
            catch (Exception ex)
                {
                // The exception is logged and not rethrown, so the caller receives whatever was
                // filled in before the failure.
                CLogger.Error(ex);
                }
            return configStandAlone;
            }

        #endregion
    #endregion
        }
}

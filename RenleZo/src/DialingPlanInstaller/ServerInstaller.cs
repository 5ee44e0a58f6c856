/*
 * Seeds and refreshes a server's stored configuration during installation: applications,
 * parameters, bundled media, language and sound files, and per-domain defaults such as email
 * settings, scripts, directories and groups. Each public entry point catches every exception, logs
 * it and returns -10, and returns 0 otherwise. Applications and parameters follow one pattern:
 * stored records are loaded into the applications and parameters dictionaries, defaults are merged
 * over them by name, and only then is everything written back, so existing records keep their
 * Guids. Bundled files under the data path are registered as media only when no usable record
 * exists, and a record whose file has vanished is replaced. The variant field steers names and
 * default values and must be set before the default-building helpers run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Resources;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace DialingPlanInstaller
{
    /// <summary>
    /// Holds working state shared between a public method and its helpers: the variant and the two
    /// name-keyed dictionaries are filled at the start of a call and read by later steps, and the
    /// dictionaries are cleared by the methods that refill them.
    /// </summary>
    internal class ServerInstaller
    {
        /// <summary>
        /// Set from the argument in ReinstallSystem and from a stored parameter in
        /// CreateDefaultSetup; CreateDefaultApplications, FillDefaultParameters and
        /// CreateEmailConfigurations read it, so it must be assigned before they run.
        /// </summary>
        private RaldaNo.ETwsVariant variant;

        /// <summary>
        /// Keyed by application ShortName; when a second application arrives with a short name
        /// already present, only the Name of the first is changed.
        /// </summary>
        private Dictionary<string, CApplication> applications;
        /// <summary>
        /// Keyed by parameter Name; MergeParameter keeps exactly one object per name, and
        /// SaveParameters writes every value in it.
        /// </summary>
        private Dictionary<string, CParameter> parameters;

        /// <summary>
        /// Path fragments appended to CContext.DataPath in FillDefaultParameters to build the
        /// certificate parameter values; one of them is used for two parameters.
        /// </summary>
        private string certificatePath;
        private string reportCertificatePath;
        /// <summary>
        /// Appended to a fixed web root to build one REC parameter value in FillDefaultParameters.
        /// </summary>
        private string webDirectory;
        /// <summary>
        /// Backing caches for DataPath and DataURL; a null or whitespace value is re-read from
        /// CContext on the next access.
        /// </summary>
        private string dataPath;
        private string dataURL;
        /// <summary>
        /// When true, MergeParameter lets an incoming DefaultValue replace the stored one; it is
        /// also printed in several debug log lines.
        /// </summary>
        private bool runbasics;

        /// <summary>
        /// Copies CContext.DataPath into the cache on first use; the media, language and sound
        /// methods build bundled file paths from it, while FillDefaultParameters reads
        /// CContext.DataPath directly.
        /// </summary>
        private string DataPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(dataPath))
                {
                    dataPath = CContext.DataPath;
                }
                return dataPath;
            }
        }

        /// <summary>
        /// Base URL for the media URLs registered by the Fill methods and AddSoundFile, cached the
        /// same way as DataPath.
        /// </summary>
        private string DataURL
        {
            get
            {
                if (string.IsNullOrWhiteSpace(dataURL))
                {
                    dataURL = CContext.DataURL;
                }
                return dataURL;
            }
        }

        /// <summary>
        /// Both dictionaries start empty; the three path fragments are read from the string table
        /// once here and stay fixed for the life of the instance.
        /// </summary>
        public ServerInstaller()
        {
            applications = new Dictionary<string, CApplication>();
            parameters = new Dictionary<string, CParameter>();

            certificatePath = StringTable.dIUvisJocY(13002);
            reportCertificatePath = StringTable.dIUvisJocY(13050);
            webDirectory = StringTable.dIUvisJocY(13090);
        }

        /// <summary>
        /// Rebuilds applications, parameters and bundled media only when a stored flag parameter is
        /// true, and that flag defaults to true when it is not stored. Afterwards the flag is set
        /// to false, so later calls skip the rebuild. When the flag is false nothing is done and 0
        /// is still returned.
        /// </summary>
        public int ReinstallSystem(RaldaNo.ETwsVariant variantParam)
        {
            try
            {
                // Assigned before any helper runs because CreateDefaultApplications prefixes names
                // with it and FillDefaultParameters picks values from it.
                variant = variantParam;
                bool runBasicsDatas = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(StringTable.dIUvisJocY(4660), true, null, null);
                if (runBasicsDatas)
                {
                    // Stored applications are loaded before the defaults, so AddApplication
                    // renames existing records by short name instead of adding a second one.
                    applications.Clear();
                    FillApplications();
                    CreateDefaultApplications();
                    SaveApplications();
                    TWS_Logger.CLogger.Debug(StringTable.dIUvisJocY(4694) + runBasicsDatas.ToString());
                    // Same load-then-merge order for parameters: FillParameters with an empty name
                    // loads every stored parameter, so AddParameter finds existing names, reuses
                    // their Guids, and MergeParameter updates the stored objects.
                    parameters.Clear();
                    FillParameters("");
                    FillDefaultParameters();
                    SaveParameters();
                    // Media registration runs after the parameters are saved; each step skips
                    // bundled files that are missing on disk.
                    FillMediaFiles();
                    FillUserMediaFiles();
                    FillLanguageFiles();
                    FillSoundFiles();
                    // Cleared last, so an exception in any earlier step leaves the flag true and
                    // the next call repeats the whole rebuild; the catch then returns -10.
                    CContext.Controllers.Parameters.SetValueForInstall<bool>(StringTable.dIUvisJocY(4660), false, null);
                }

                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Refreshes one parameter, picked by a fixed name, from the XML config file. The stored
        /// copy is loaded, the first config element whose name child matches updates its metadata
        /// and default value, and the dictionary is saved back.
        /// </summary>
        public int ImportParameterConfig()
        {
            try
            {
                // Only the one stored parameter with that exact name is loaded, so the save below
                // writes at most that entry.
                parameters.Clear();
                FillParameters(StringTable.dIUvisJocY(4776));

                // The file is read from ConfigPath joined with a fixed file name; a missing or
                // malformed file throws and the method returns -10.
                XDocument xmlConfigFile = XDocument.Load(TWS_Context.CContext.ConfigPath + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(4842));
                XElement configParameters = xmlConfigFile.Root;

                foreach (var configApp in configParameters.Elements())
                {
                    // Text of the element's first child with the name tag, or null when there is
                    // none; elements for other parameters fall through the check below.
                    string nodename = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(1114) select xl.Value).FirstOrDefault();
                    if (nodename == StringTable.dIUvisJocY(4776))
                    {
                        string installTypeText = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13332) && xl.Value != null select xl.Value).FirstOrDefault();
                        string defaultvalue = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13358) select xl.Value).FirstOrDefault();
                        EInstallType installType = EInstallType.NONE;
                        // Enum.TryParse without ignoreCase matches member names case-sensitively,
                        // and null or unknown text fails to parse.
                        Enum.TryParse<EInstallType>(installTypeText, out installType);

                        // If the parameter is not stored, the loop stops and the dictionary is
                        // saved unchanged.
                        if (string.IsNullOrWhiteSpace(nodename) || !parameters.ContainsKey(nodename))
                        {
                            break;
                        }
                        // The config holds an application short name, which
                        // CTwsApplicationsGuids.Get turns into the Guid stored on the parameter.
                        parameters[nodename].ApplicationGuid = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13434) select RaldaNo.CTwsApplicationsGuids.Get(xl.Value)).FirstOrDefault();
                        parameters[nodename].Category = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13478) select xl.Value).FirstOrDefault();
                        parameters[nodename].Type = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13498) select xl.Value).FirstOrDefault() ?? "";
                        // An empty or whitespace level becomes 0; non-numeric text makes int.Parse
                        // throw, which ends the method with -10 before anything is saved.
                        parameters[nodename].Level = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13510) select string.IsNullOrWhiteSpace(xl.Value) ? 0 : int.Parse(xl.Value)).FirstOrDefault();
                        parameters[nodename].BaseOnGuid = parameters.ContainsKey(nodename) ? parameters[nodename].Guid : Guid.NewGuid().ToString();
                        parameters[nodename].ParameterType = EParameterType.REGULAR;
                        parameters[nodename].V4Name = (from xl in configApp.Elements() where xl.Name.LocalName == StringTable.dIUvisJocY(13524) && xl.Value != null select xl.Value).FirstOrDefault();
                        if (nodename == StringTable.dIUvisJocY(4776))
                        {
                            TWS_Logger.CLogger.Debug(string.Format(StringTable.dIUvisJocY(4888), nodename, defaultvalue, runbasics, parameters[nodename].DefaultValue));
                        }
                        // Here the config default replaces the stored value unconditionally,
                        // unlike MergeParameter, which does so only when runbasics is true.
                        parameters[nodename].DefaultValue = defaultvalue;
                        parameters[nodename].InstallType = installType;

                        // Stops after the first matching element, so any later element with the
                        // same name is ignored.
                        break;
                    }
                }

                SaveParameters();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Creates the defaults for one domain in a fixed order: dialing plan (planSize and the
        /// three values are passed unchanged to DialingPlan.CreateDefault), email configurations,
        /// scripts, directories, groups and an intercom group. A failure stops the remaining steps
        /// and returns -10, and the steps already done stay saved.
        /// </summary>
        public int CreateDefaultSetup(string domainGuid, int planSize, string firstValue, string secondValue, string thirdValue)
        {
            try
            {
                // The variant is read from the stored parameter, with a fixed fallback, because
                // this method does not go through ReinstallSystem; CreateEmailConfigurations reads
                // it.
                variant = CContext.Controllers.Parameters.GetValue<ETwsVariant>(StringTable.dIUvisJocY(4962), ETwsVariant.TELVIREX, null, null);
                CContext.Controllers.DialingPlan.CreateDefault(domainGuid, planSize, firstValue, secondValue, thirdValue);
                CreateEmailConfigurations(domainGuid);
                CreateDefaultScripts(domainGuid);
                CreateDefaultDirectories(domainGuid);
                CreateDefaultGroups(domainGuid);
                CreateDefaultIntercomGroup(domainGuid);
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Saves one email configuration each for MAL, RUL and REC in the domain. All three share
        /// the sender, body file, web root and web directory; MAL and RUL share a subject and REC
        /// has its own.
        /// </summary>
        private void CreateEmailConfigurations(string domainGuid)
        {
            // The sender is one fixed value for one variant and another fixed value for every
            // other variant.
            string sender = variant == ETwsVariant.TELVIREX ? StringTable.dIUvisJocY(5032) : StringTable.dIUvisJocY(4988);

            CEmailConfiguration malConfiguration = new CEmailConfiguration();
            malConfiguration.Subject = StringTable.dIUvisJocY(5076);
            malConfiguration.From = sender;
            malConfiguration.BodyFileName = StringTable.dIUvisJocY(5134);
            malConfiguration.WebRoot = StringTable.dIUvisJocY(5178);
            malConfiguration.WebDirectory = StringTable.dIUvisJocY(5224);
            malConfiguration.DomainGuid = domainGuid;
            malConfiguration.ApplicationGuid = CTwsApplicationsGuids.MAL;
            CContext.Controllers.Admin.SaveEmailConfiguration(malConfiguration);

            CEmailConfiguration rulConfiguration = new CEmailConfiguration();
            rulConfiguration.Subject = StringTable.dIUvisJocY(5076);
            rulConfiguration.From = sender;
            rulConfiguration.BodyFileName = StringTable.dIUvisJocY(5134);
            rulConfiguration.WebRoot = StringTable.dIUvisJocY(5178);
            rulConfiguration.WebDirectory = StringTable.dIUvisJocY(5224);
            rulConfiguration.DomainGuid = domainGuid;
            rulConfiguration.ApplicationGuid = CTwsApplicationsGuids.RUL;
            CContext.Controllers.Admin.SaveEmailConfiguration(rulConfiguration);

            CEmailConfiguration recConfiguration = new CEmailConfiguration();
            recConfiguration.Subject = StringTable.dIUvisJocY(5256);
            recConfiguration.From = sender;
            recConfiguration.BodyFileName = StringTable.dIUvisJocY(5134);
            recConfiguration.WebRoot = StringTable.dIUvisJocY(5178);
            recConfiguration.WebDirectory = StringTable.dIUvisJocY(5224);
            recConfiguration.DomainGuid = domainGuid;
            recConfiguration.ApplicationGuid = CTwsApplicationsGuids.REC;
            CContext.Controllers.Admin.SaveEmailConfiguration(recConfiguration);
        }

        /// <summary>
        /// Saves a default script with priority 1 for MAL and for RUL, both started by the
        /// incoming-call event; no existing script is looked up first.
        /// </summary>
        private void CreateDefaultScripts(string domainGuid)
        {
            CScript malScript = new CScript();
            malScript.ApplicationGuid = CTwsApplicationsGuids.MAL;
            malScript.DomainGuid = domainGuid;
            malScript.EventName = EScriptStartEvent.INCOMING_CALL;
            malScript.Name = StringTable.dIUvisJocY(5306);
            malScript.Priority = 1;
            malScript.Type = EScriptType.DEFAULT;
            CContext.Controllers.Admin.SaveScript(malScript);

            CScript rulScript = new CScript();
            rulScript.ApplicationGuid = CTwsApplicationsGuids.RUL;
            rulScript.DomainGuid = domainGuid;
            rulScript.EventName = EScriptStartEvent.INCOMING_CALL;
            rulScript.Name = StringTable.dIUvisJocY(5326);
            rulScript.Priority = 1;
            rulScript.Type = EScriptType.DEFAULT;
            CContext.Controllers.Admin.SaveScript(rulScript);
        }

        /// <summary>
        /// Builds the field template for a directory: two addresses, one extension and four phone
        /// entries, two emails and two URLs. Each phone and extension key has the directory Guid
        /// appended, so keys differ between directories; a directory with Guid g gets five keys
        /// that end in g.
        /// </summary>
        private CContact CreateDefaultContact(string directoryGuid)
        {
            return new CContact
            {
                Addresses =
                {
                    new CContactInfo { Key = StringTable.dIUvisJocY(5348), Label = StringTable.dIUvisJocY(5368), Type = EContactInfoType.ADDRESS },
                    new CContactInfo { Key = StringTable.dIUvisJocY(5390), Label = StringTable.dIUvisJocY(5368), Type = EContactInfoType.ADDRESS }
                },
                Phones =
                {
                    new CContactInfo { Key = StringTable.dIUvisJocY(5410) + directoryGuid, Label = StringTable.dIUvisJocY(5430), Type = EContactInfoType.EXTENSION },
                    new CContactInfo { Key = StringTable.dIUvisJocY(826) + directoryGuid, Label = StringTable.dIUvisJocY(842), Type = EContactInfoType.PHONE },
                    new CContactInfo { Key = StringTable.dIUvisJocY(5450) + directoryGuid, Label = StringTable.dIUvisJocY(5466), Type = EContactInfoType.PHONE },
                    new CContactInfo { Key = StringTable.dIUvisJocY(5482) + directoryGuid, Label = StringTable.dIUvisJocY(5508), Type = EContactInfoType.PHONE },
                    new CContactInfo { Key = StringTable.dIUvisJocY(5534) + directoryGuid, Label = StringTable.dIUvisJocY(5558), Type = EContactInfoType.PHONE }
                },
                Emails =
                {
                    new CContactInfo { Key = StringTable.dIUvisJocY(5582), Label = StringTable.dIUvisJocY(5598), Type = EContactInfoType.EMAIL },
                    new CContactInfo { Key = StringTable.dIUvisJocY(5616), Label = StringTable.dIUvisJocY(5598), Type = EContactInfoType.EMAIL }
                },
                Urls =
                {
                    new CContactInfo { Key = StringTable.dIUvisJocY(5632), Label = StringTable.dIUvisJocY(5644), Type = EContactInfoType.URL },
                    new CContactInfo { Key = StringTable.dIUvisJocY(5658), Label = StringTable.dIUvisJocY(5644), Type = EContactInfoType.URL }
                }
            };
        }

        /// <summary>
        /// Finds or creates three directories for the domain: local internal, local external, and
        /// external on the INTELLIGATE server type. A found directory keeps its Guid, name and
        /// priority, but type, server type, fields, sync flag and domain are set again on every
        /// call, so the field template is rebuilt each time.
        /// </summary>
        private void CreateDefaultDirectories(string domainGuid)
        {
            // Matches on server type, type and domain together; the first match is reused.
            CDirectory internalDirectory = CContext.Database.Queryable<CDirectory>()
                .Where(x => x.ServerType == EDirectoryServerType.LOCAL && x.Type == EDirectoryType.INTERNAL && x.DomainGuid == domainGuid)
                .FirstOrDefault();
            if (internalDirectory == null)
            {
                internalDirectory = new CDirectory();
                // Lower-case Guid text. It is assigned before Fields because CreateDefaultContact
                // appends it to the phone keys.
                internalDirectory.Guid = Guid.NewGuid().ToString().ToLower();
                internalDirectory.Priority = 1;
                internalDirectory.Name = StringTable.dIUvisJocY(5670);
            }
            internalDirectory.Type = EDirectoryType.INTERNAL;
            internalDirectory.ServerType = EDirectoryServerType.LOCAL;
            internalDirectory.Fields = CreateDefaultContact(internalDirectory.Guid);
            internalDirectory.Syncable = false;
            internalDirectory.DomainGuid = domainGuid;
            CContext.Controllers.Admin.SaveDirectory(internalDirectory);

            CDirectory externalDirectory = CContext.Database.Queryable<CDirectory>()
                .Where(x => x.ServerType == EDirectoryServerType.LOCAL && x.Type == EDirectoryType.EXTERNAL && x.DomainGuid == domainGuid)
                .FirstOrDefault();
            if (externalDirectory == null)
            {
                externalDirectory = new CDirectory();
                externalDirectory.Guid = Guid.NewGuid().ToString().ToLower();
                externalDirectory.Priority = 1;
                externalDirectory.Name = StringTable.dIUvisJocY(5698);
            }
            externalDirectory.Type = EDirectoryType.EXTERNAL;
            externalDirectory.ServerType = EDirectoryServerType.LOCAL;
            externalDirectory.Fields = CreateDefaultContact(externalDirectory.Guid);
            externalDirectory.Syncable = false;
            externalDirectory.DomainGuid = domainGuid;
            CContext.Controllers.Admin.SaveDirectory(externalDirectory);

            // Same lookup for the INTELLIGATE server type; only the server type tells this
            // directory apart from the local external one.
            CDirectory intelligateDirectory = CContext.Database.Queryable<CDirectory>()
                .Where(x => x.ServerType == EDirectoryServerType.INTELLIGATE && x.Type == EDirectoryType.EXTERNAL && x.DomainGuid == domainGuid)
                .FirstOrDefault();
            if (intelligateDirectory == null)
            {
                intelligateDirectory = new CDirectory();
                intelligateDirectory.Guid = Guid.NewGuid().ToString().ToLower();
                intelligateDirectory.Priority = 1;
                intelligateDirectory.Name = StringTable.dIUvisJocY(5724);
            }
            intelligateDirectory.Type = EDirectoryType.EXTERNAL;
            intelligateDirectory.ServerType = EDirectoryServerType.INTELLIGATE;
            intelligateDirectory.Fields = CreateDefaultContact(intelligateDirectory.Guid);
            intelligateDirectory.Syncable = false;
            intelligateDirectory.DomainGuid = domainGuid;
            CContext.Controllers.Admin.SaveDirectory(intelligateDirectory);
        }

        /// <summary>
        /// Creates the default group and a contact group only when the domain has no groups at all,
        /// so a rerun on a domain with any group adds nothing.
        /// </summary>
        private void CreateDefaultGroups(string domainGuid)
        {
            CGroup[] groups = CContext.Controllers.Admin.GetGroupsByDomain(domainGuid);
            if (groups == null || groups.Length == 0)
            {
                CGroup defaultGroup = new CGroup();
                defaultGroup.DomainGuid = domainGuid;
                defaultGroup.Name = StringTable.dIUvisJocY(5748);
                CGroup contactGroup = new CGroup();
                contactGroup.DomainGuid = domainGuid;
                contactGroup.Name = StringTable.dIUvisJocY(5758);
                // Only the contact group is given WhatType; the default group keeps whatever
                // CGroup's constructor sets.
                contactGroup.WhatType = EGuidType.CONTACT;
                CContext.Controllers.Admin.SaveGroup(defaultGroup);
                CContext.Controllers.Admin.SaveGroup(contactGroup);
            }
        }

        /// <summary>
        /// Unlike the groups and directories, no existing intercom group is looked up; each call
        /// saves a new one with a fresh lower-case Guid.
        /// </summary>
        private void CreateDefaultIntercomGroup(string domainGuid)
        {
            CIntercomGroup intercomGroup = new CIntercomGroup();
            intercomGroup.Guid = Guid.NewGuid().ToString().ToLower();
            intercomGroup.Name = StringTable.dIUvisJocY(5798);
            intercomGroup.DomainGuid = domainGuid;
            CContext.Controllers.Admin.SaveIntercomGroup(intercomGroup);
        }

        /// <summary>
        /// Status-only entry point that returns 0.
        /// </summary>
        public int ReturnSuccess()
        {

            try
            {

                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Shortcut for AddParameter with an empty type, install type NONE and no V4Name values.
        /// </summary>
        private void AddSimpleParameter(string applicationGuid, string category, string name, string value, int level)
        {
            AddParameter(applicationGuid, category, name, value, "", level, EInstallType.NONE, null, null, null);
        }

        /// <summary>
        /// Builds a REGULAR parameter and merges it by name. If the category ends, ignoring case,
        /// with a fixed suffix, two companion parameters are merged as well: their names are the
        /// main name plus one of two suffixes, with a fixed type and default value, level 0, the
        /// given install type, and BaseOnGuid set to the main parameter's Guid.
        /// </summary>
        private void AddParameter(string applicationGuid, string category, string name, string value, string type = "", int level = 0, RaldaNo.EInstallType installType = EInstallType.NONE, string v4Name = null, string portV4Name = null, string channelV4Name = null)
        {
            CParameter cParameter = new CParameter
            {
                ApplicationGuid = applicationGuid,
                Category = category,
                Name = name,
                Type = type,
                Level = level,
                DefaultValue = value,
                InstallType = installType,
                V4Name = v4Name,
                ParameterType = EParameterType.REGULAR

            };
            // Reuses the Guid of an entry already in the dictionary, so companions point at the
            // stored record's Guid rather than a new one.
            if (parameters.ContainsKey(name))
            {
                cParameter.Guid = parameters[name].Guid;
            }
            else
            {
                cParameter.Guid = Guid.NewGuid().ToString();
            }
            if (name == StringTable.dIUvisJocY(4776))
            {
                TWS_Logger.CLogger.Debug(name + StringTable.dIUvisJocY(5832) + value);
            }
            // Merged before the companions are built; for an existing name the stored object is
            // updated in place and keeps its own Guid.
            MergeParameter(cParameter);
            // The category is lower-cased before the suffix test, so the match ignores case; a
            // null or empty category never matches and no companions are made.
            if (!string.IsNullOrEmpty(category) && category.ToLower().EndsWith(StringTable.dIUvisJocY(5842)))
            {
                CParameter cParameter2 = new CParameter
                {
                    ApplicationGuid = applicationGuid,
                    Category = category,
                    Name = name + StringTable.dIUvisJocY(2996),
                    Type = StringTable.dIUvisJocY(3010),
                    Level = 0,
                    DefaultValue = StringTable.dIUvisJocY(5850),
                    InstallType = installType,
                    BaseOnGuid = cParameter.Guid,
                    V4Name = portV4Name,
                    ParameterType = EParameterType.ADDITIONAL_DINO_PORT
                };
                MergeParameter(cParameter2);
                CParameter cParameter3 = new CParameter
                {
                    ApplicationGuid = applicationGuid,
                    Category = category,
                    Name = name + StringTable.dIUvisJocY(3042),
                    Type = StringTable.dIUvisJocY(3010),
                    Level = 0,
                    DefaultValue = StringTable.dIUvisJocY(5850),
                    InstallType = installType,
                    BaseOnGuid = cParameter.Guid,
                    V4Name = channelV4Name,
                    ParameterType = EParameterType.ADDITIONAL_DINO_CHANNEL
                };
                MergeParameter(cParameter3);
            }
        }

        /// <summary>
        /// Merges built-in defaults first, then one parameter for each element of the XML config
        /// file. Because the built-in entries are merged first, a config element with the same name
        /// updates the same dictionary entry afterwards.
        /// </summary>
        private void FillDefaultParameters()
        {
            // Data path, variant name and the host name from Dns.GetHostName are stored as level 1
            // parameters with no application.
            AddParameter(null, null, StringTable.dIUvisJocY(5862), CContext.DataPath, "", 1);
            AddSimpleParameter(null, null, StringTable.dIUvisJocY(4962), variant.ToString(), 1);
            AddSimpleParameter(null, null, StringTable.dIUvisJocY(4580), Dns.GetHostName(), 1);
            // Adds the XML-serialized default objects before the application-specific parameters.
            FillDefaultObjects();
            // This value is filled only for one variant; every other variant gets an empty string.
            AddParameter(CTwsApplicationsGuids.CAL, null, StringTable.dIUvisJocY(5898), (variant == ETwsVariant.ELTAVEL) ? StringTable.dIUvisJocY(5914) : "", "", 1);
            AddParameter(CTwsApplicationsGuids.CAL, null, StringTable.dIUvisJocY(5924), (variant == ETwsVariant.TELVIREX) ? StringTable.dIUvisJocY(5972) : StringTable.dIUvisJocY(5960), StringTable.dIUvisJocY(3010), 1);
            AddParameter(CTwsApplicationsGuids.REC, null, StringTable.dIUvisJocY(5986), StringTable.dIUvisJocY(5178) + webDirectory, "", 0);
            // Certificate values join CContext.DataPath with the fragments read in the
            // constructor; two of these names share the same certificate path.
            AddParameter(CTwsApplicationsGuids.REC, null, StringTable.dIUvisJocY(6028), CContext.DataPath + certificatePath, "", 0);
            AddParameter(CTwsApplicationsGuids.REC, null, StringTable.dIUvisJocY(6068), CContext.DataPath + reportCertificatePath, "", 0);
            AddParameter(CTwsApplicationsGuids.REC, null, StringTable.dIUvisJocY(6112), CContext.DataPath + certificatePath, "", 0);
            AddSimpleParameter(CTwsApplicationsGuids.NVW, null, StringTable.dIUvisJocY(6160), (variant == ETwsVariant.TELVIREX) ? StringTable.dIUvisJocY(6314) : StringTable.dIUvisJocY(6210), 1);
            // The config file is loaded on each call; a missing file throws into ReinstallSystem's
            // catch after the built-in parameters were merged but before anything is saved.
            foreach (var element in XDocument.Load(CContext.ConfigPath + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(4842)).Root.Elements())
            {
                string applicationGuid = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13434) select CTwsApplicationsGuids.Get(e.Value)).FirstOrDefault();
                string category = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13478) select e.Value).FirstOrDefault();
                string name = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(1114) select e.Value).FirstOrDefault();
                string type = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13498) select e.Value).FirstOrDefault() ?? "";
                // A whitespace level becomes 0; non-numeric text throws FormatException and aborts
                // the whole rebuild.
                int level = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13510) select string.IsNullOrWhiteSpace(e.Value) ? 0 : int.Parse(e.Value)).FirstOrDefault();
                string value = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13358) select e.Value).FirstOrDefault();
                string xml_InstallType = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13332) && e.Value != null select e.Value).FirstOrDefault();
                EInstallType installType = EInstallType.NONE;
                Enum.TryParse<EInstallType>(xml_InstallType, out installType);
                string v4Name = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13524) && e.Value != null select e.Value).FirstOrDefault();
                string portV4Name = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13386) && e.Value != null select e.Value).FirstOrDefault();
                string channelV4Name = (from e in element.Elements() where e.Name.LocalName == StringTable.dIUvisJocY(13410) && e.Value != null select e.Value).FirstOrDefault();
                // Elements with no name child or a blank name are skipped, so they add no
                // parameter.
                if (!string.IsNullOrWhiteSpace(name))
                {
                    AddParameter(applicationGuid, category, name, value, type, level, installType, v4Name, portV4Name, channelV4Name);
                }
            }
        }

        /// <summary>
        /// Creates an instance of type through Activator.CreateInstance and, for a set of known
        /// simple type names, fills in defaults like the ones in FillDefaultObjects. Any other type
        /// comes back with only its constructor defaults. On failure, for example a type without a
        /// public parameterless constructor, the exception is logged and null is returned.
        /// </summary>
        public static object CreateTypedInstance(Type type, string serverType)
        {
            try
            {
                object instance = Activator.CreateInstance(type);
                string typeName = type.Name;
                // Matches on type.Name only, so types with the same simple name in different
                // namespaces get the same defaults.
                if (typeName == StringTable.dIUvisJocY(6364))
                {
                    (instance as CContact).UserInfos = new CUserInfos();
                    (instance as CContact).UserInfos.Enabled = true;
                }
                else if (typeName == StringTable.dIUvisJocY(6384))
                {
                    (instance as CPbxLink).Ip = StringTable.dIUvisJocY(6606);
                    (instance as CPbxLink).SiteGrappe = StringTable.dIUvisJocY(696);
                    (instance as CPbxLink).Capacity = 500;
                    (instance as CPbxLink).Audit = 5000;
                }
                else if (typeName == StringTable.dIUvisJocY(6404))
                {
                    (instance as CDirectoryServerIntelligate).Ip = StringTable.dIUvisJocY(6606);
                }
                else if (typeName == StringTable.dIUvisJocY(6462))
                {
                    (instance as CDirectoryServerA5000).Ip = StringTable.dIUvisJocY(6606);
                }
                else if (typeName == StringTable.dIUvisJocY(6508))
                {
                    (instance as CSmsProvider).Port = 2775;
                }
                else if (typeName == StringTable.dIUvisJocY(122))
                {
                    (instance as CDevice).Cco = 1;
                    (instance as CDevice).Protocole = EProtocol.SIP;
                    (instance as CDevice).MediaProtocole = EMediaProtocol.RTP;
                }
                else if (typeName == StringTable.dIUvisJocY(6536))
                {
                    (instance as CBotsGroup).Codec = ECodec.G711A;
                }
                else if (typeName == StringTable.dIUvisJocY(6562))
                {
                    // serverType is compared with the enum member names exactly; any other value,
                    // including null, leaves the server's properties at their constructor
                    // defaults.
                    CCollaborationServer server = instance as CCollaborationServer;
                    if (serverType == EServerType.LYNC.ToString())
                    {
                        server.ServerName = StringTable.dIUvisJocY(6624);
                        server.ServerType = EServerType.LYNC;
                        server.MsDomain = StringTable.dIUvisJocY(6690);
                    }
                    else if (serverType == EServerType.TEAMS.ToString())
                    {
                        server.ServerName = StringTable.dIUvisJocY(6718);
                        server.ServerType = EServerType.TEAMS;
                        server.MsDomain = string.Empty;
                    }
                    else if (serverType == EServerType.GENERIC.ToString())
                    {
                        server.ServerName = string.Empty;
                        server.ServerType = EServerType.GENERIC;
                        server.MsDomain = string.Empty;
                    }
                    else if (serverType == EServerType.WEBEX.ToString())
                    {
                        server.ServerName = StringTable.dIUvisJocY(6802);
                        server.ServerType = EServerType.WEBEX;
                        server.MsDomain = string.Empty;
                    }
                }
                return instance;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds one default object per configurable type and stores each as an XML-serialized
        /// parameter through AddDefaultObject. The four collaboration servers share one type, so
        /// each is given its server type name as a suffix to keep their parameter names apart.
        /// </summary>
        private void FillDefaultObjects()
        {
            CPbxLink pbxLink = new CPbxLink();
            pbxLink.Ip = StringTable.dIUvisJocY(6606);
            pbxLink.Capacity = 250;
            pbxLink.Audit = 5000;
            pbxLink.Port = 3199;
            pbxLink.SiteGrappe = StringTable.dIUvisJocY(696);
            pbxLink.PbxType = EPbxType.SIP;
            pbxLink.Protocol = EProtocol.SIP;
            AddDefaultObject(pbxLink);

            CDirectoryServerIntelligate intelligateServer = new CDirectoryServerIntelligate();
            intelligateServer.Ip = StringTable.dIUvisJocY(6606);
            AddDefaultObject(intelligateServer);

            CDirectoryServerA5000 a5000Server = new CDirectoryServerA5000();
            a5000Server.Ip = StringTable.dIUvisJocY(6606);
            AddDefaultObject(a5000Server);

            CSmsProvider smsProvider = new CSmsProvider();
            smsProvider.Port = 2775;
            AddDefaultObject(smsProvider);

            CDevice device = new CDevice();
            device.Cco = 1;
            device.Protocole = EProtocol.SIP;
            device.MediaProtocole = EMediaProtocol.RTP;
            AddDefaultObject(device);

            CContact contact = new CContact();
            contact.UserInfos = new CUserInfos();
            contact.UserInfos.Culture = "";
            contact.UserInfos.Enabled = true;
            AddDefaultObject(contact);

            CBotsGroup botsGroup = new CBotsGroup();
            botsGroup.Codec = ECodec.G711A;
            AddDefaultObject(botsGroup);

            CCollaborationServer lyncServer = new CCollaborationServer();
            lyncServer.ServerName = StringTable.dIUvisJocY(6900);
            lyncServer.ServerType = EServerType.LYNC;
            lyncServer.MsDomain = StringTable.dIUvisJocY(6968);
            // The suffix is the enum member's name text, so the parameter name ends with the
            // separator followed by that name.
            AddDefaultObject(EServerType.LYNC.ToString(), lyncServer);

            CCollaborationServer teamsServer = new CCollaborationServer();
            teamsServer.ServerName = StringTable.dIUvisJocY(6998);
            teamsServer.ServerType = EServerType.TEAMS;
            teamsServer.MsDomain = string.Empty;
            AddDefaultObject(EServerType.TEAMS.ToString(), teamsServer);

            CCollaborationServer genericServer = new CCollaborationServer();
            genericServer.ServerName = string.Empty;
            genericServer.ServerType = EServerType.GENERIC;
            genericServer.MsDomain = string.Empty;
            AddDefaultObject(EServerType.GENERIC.ToString(), genericServer);

            CCollaborationServer webexServer = new CCollaborationServer();
            webexServer.ServerName = StringTable.dIUvisJocY(6802);
            webexServer.ServerType = EServerType.WEBEX;
            webexServer.MsDomain = string.Empty;
            AddDefaultObject(EServerType.WEBEX.ToString(), webexServer);
        }

        /// <summary>
        /// Stores item with no suffix, so the parameter name is the fixed prefix plus the simple
        /// type name.
        /// </summary>
        private void AddDefaultObject<T>(T item)
        {
            AddDefaultObject<T>(null, item);
        }

        /// <summary>
        /// Serializes item with XmlSerializer and stores the XML text as the DefaultValue of a
        /// level 0 parameter with no application or category. The name is a fixed prefix plus
        /// typeof(T).Name, followed by a separator and the suffix when the suffix is neither null
        /// nor empty; for example, a CSmsProvider with no suffix is named prefix plus CSmsProvider.
        /// </summary>
        private void AddDefaultObject<T>(string suffix, T item)
        {
            // The static type T, not item's runtime type, chooses both the serializer and the
            // name, so callers pass the concrete type.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringBuilder builder = new StringBuilder();
            StringWriter writer = new StringWriter(builder);
            serializer.Serialize(writer, item);
            string name = StringTable.dIUvisJocY(7066);
            name += (suffix == null || suffix == string.Empty) ? typeof(T).Name : typeof(T).Name + StringTable.dIUvisJocY(0) + suffix;
            AddParameter(null, null, name, builder.ToString(), "", 0, EInstallType.NONE, null, null, null);
        }

        /// <summary>
        /// Loads stored parameters into the dictionary through MergeParameter: all of them for an
        /// empty or null name, otherwise only those whose Name equals name exactly.
        /// </summary>
        private void FillParameters(string name = "")
        {
            foreach (CParameter item in CContext.Controllers.Parameters.GetAll())
            {
                if (string.IsNullOrEmpty(name) || item.Name == name)
                {
                    MergeParameter(item);
                }
            }
        }

        /// <summary>
        /// Keeps one object per name. A new name adds the given object itself; an existing name
        /// copies application, category, type, level, BaseOnGuid, parameter type, V4Name and
        /// install type onto the stored object and leaves its Guid in place. DefaultValue is
        /// replaced only when runbasics is true, so otherwise stored values survive a reinstall.
        /// Null parameters and blank names are ignored.
        /// </summary>
        private void MergeParameter(CParameter cParameter)
        {
            if (cParameter != null && !string.IsNullOrWhiteSpace(cParameter.Name))
            {
                string name = cParameter.Name;
                if (parameters.ContainsKey(name))
                {
                    parameters[name].ApplicationGuid = cParameter.ApplicationGuid;
                    parameters[name].Category = cParameter.Category;
                    parameters[name].Type = cParameter.Type;
                    parameters[name].Level = cParameter.Level;
                    parameters[name].BaseOnGuid = cParameter.BaseOnGuid;
                    parameters[name].ParameterType = cParameter.ParameterType;
                    parameters[name].V4Name = cParameter.V4Name;
                    if (name == StringTable.dIUvisJocY(4776))
                    {
                        TWS_Logger.CLogger.Debug(string.Format(StringTable.dIUvisJocY(4888), name, cParameter.DefaultValue, runbasics, parameters[name].DefaultValue));
                    }
                    if (runbasics)
                    {
                        parameters[name].DefaultValue = cParameter.DefaultValue;
                    }
                    parameters[name].InstallType = cParameter.InstallType;
                    // For one specific name, a fixed substring in the value is replaced after the
                    // merge. This applies whether the value came from the store or from the
                    // incoming parameter.
                    if (name == StringTable.dIUvisJocY(7086) && parameters[name].DefaultValue != null)
                    {
                        parameters[name].DefaultValue = parameters[name].DefaultValue.Replace(StringTable.dIUvisJocY(7122), StringTable.dIUvisJocY(2120));
                    }
                }
                else
                {
                    parameters.Add(name, cParameter);
                }
            }
        }

        /// <summary>
        /// Writes every dictionary entry through the parameters controller. An exception is logged
        /// and ends the loop, so entries after the failing one are not saved, and the caller still
        /// continues as if the save succeeded.
        /// </summary>
        private void SaveParameters()
        {
            try
            {
                foreach (CParameter value in parameters.Values)
                {
                    CContext.Controllers.Parameters.Save(value);
                    if (value.Name == StringTable.dIUvisJocY(4776))
                    {
                        TWS_Logger.CLogger.Debug(string.Format(StringTable.dIUvisJocY(7128), value.Name, value.DefaultValue,
                            runbasics));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Wraps the three values in a new CApplication and leaves it to AddApplication to add it
        /// or rename an existing one.
        /// </summary>
        private void CreateApplication(string guid, string name, string shortName)
        {
            CApplication application = new CApplication();
            application.Guid = guid;
            application.Name = name;
            application.ShortName = shortName;
            AddApplication(application);
        }

        /// <summary>
        /// Declares the default applications. Each name is the variant name as a prefix plus a
        /// fixed text, and each is keyed by its short name, so the Guid of an existing stored
        /// application with that short name is kept.
        /// </summary>
        private void CreateDefaultApplications()
        {
            string prefix = variant.ToString();
            CreateApplication(CTwsApplicationsGuids.SRV, prefix + StringTable.dIUvisJocY(7184), StringTable.dIUvisJocY(7220));
            CreateApplication(CTwsApplicationsGuids.CAL, prefix + StringTable.dIUvisJocY(7238), StringTable.dIUvisJocY(7256));
            CreateApplication(CTwsApplicationsGuids.PHP, prefix + StringTable.dIUvisJocY(7274), StringTable.dIUvisJocY(7300));
            CreateApplication(CTwsApplicationsGuids.ALT, prefix + StringTable.dIUvisJocY(7318), StringTable.dIUvisJocY(7338));
            CreateApplication(CTwsApplicationsGuids.MSR, prefix + StringTable.dIUvisJocY(7356), StringTable.dIUvisJocY(7384));
            CreateApplication(CTwsApplicationsGuids.MAL, prefix + StringTable.dIUvisJocY(7402), StringTable.dIUvisJocY(7416));
            CreateApplication(CTwsApplicationsGuids.REC, prefix + StringTable.dIUvisJocY(7434), StringTable.dIUvisJocY(7456));
            CreateApplication(CTwsApplicationsGuids.RUL, prefix + StringTable.dIUvisJocY(7474), StringTable.dIUvisJocY(7490));
            CreateApplication(CTwsApplicationsGuids.CNF, prefix + StringTable.dIUvisJocY(7508), StringTable.dIUvisJocY(7540));
            CreateApplication(CTwsApplicationsGuids.CNV, prefix + StringTable.dIUvisJocY(7558), StringTable.dIUvisJocY(7590));
            CreateApplication(CTwsApplicationsGuids.STA, prefix + StringTable.dIUvisJocY(7608), StringTable.dIUvisJocY(7624));
            CreateApplication(CTwsApplicationsGuids.STE, prefix + StringTable.dIUvisJocY(7642), StringTable.dIUvisJocY(7670));
            CreateApplication(CTwsApplicationsGuids.VIP, prefix + StringTable.dIUvisJocY(7688), StringTable.dIUvisJocY(7712));
            CreateApplication(CTwsApplicationsGuids.VIS, prefix + StringTable.dIUvisJocY(7730), StringTable.dIUvisJocY(7756));
            CreateApplication(CTwsApplicationsGuids.OMK, prefix + StringTable.dIUvisJocY(7774), StringTable.dIUvisJocY(7796));
            CreateApplication(CTwsApplicationsGuids.EDY, prefix + StringTable.dIUvisJocY(7814), StringTable.dIUvisJocY(7834));
            // POR is the exception: its name is one of two fixed texts chosen by variant, with no
            // prefix.
            CreateApplication(CTwsApplicationsGuids.POR, (variant == ETwsVariant.ELTAVEL) ? StringTable.dIUvisJocY(7876) : StringTable.dIUvisJocY(7852), StringTable.dIUvisJocY(7904));
            CreateApplication(CTwsApplicationsGuids.RCC, prefix + StringTable.dIUvisJocY(7922), StringTable.dIUvisJocY(7950));
            CreateApplication(CTwsApplicationsGuids.TLK, prefix + StringTable.dIUvisJocY(7968), StringTable.dIUvisJocY(7988));
            CreateApplication(CTwsApplicationsGuids.NVW, prefix + StringTable.dIUvisJocY(8006), StringTable.dIUvisJocY(8064));
            CreateApplication(CTwsApplicationsGuids.SMT, prefix + StringTable.dIUvisJocY(8082), StringTable.dIUvisJocY(8118));
            CreateApplication(CTwsApplicationsGuids.SLF, prefix + StringTable.dIUvisJocY(8136), StringTable.dIUvisJocY(8170));
            CreateApplication(CTwsApplicationsGuids.MOB, prefix + StringTable.dIUvisJocY(8188), StringTable.dIUvisJocY(8206));
            CreateApplication(CTwsApplicationsGuids.ITB, prefix + StringTable.dIUvisJocY(8224), StringTable.dIUvisJocY(8264));
            CreateApplication(CTwsApplicationsGuids.ITA, prefix + StringTable.dIUvisJocY(8282), StringTable.dIUvisJocY(8328));
        }

        /// <summary>
        /// Loads every stored application, keyed by short name, before the defaults are applied.
        /// </summary>
        private void FillApplications()
        {
            foreach (CApplication item in CContext.Controllers.Admin.GetAllApplications())
            {
                AddApplication(item);
            }
        }

        /// <summary>
        /// On a duplicate short name only Name is updated, so the stored Guid and other fields are
        /// kept; a null ShortName makes the dictionary throw ArgumentNullException.
        /// </summary>
        private void AddApplication(CApplication application)
        {
            if (applications.ContainsKey(application.ShortName))
            {
                applications[application.ShortName].Name = application.Name;
                return;
            }
            applications.Add(application.ShortName, application);
        }

        /// <summary>
        /// Saves each application; an exception is logged and ends the loop, and no error reaches
        /// ReinstallSystem.
        /// </summary>
        private void SaveApplications()
        {
            try
            {
                foreach (CApplication value in applications.Values)
                {
                    CContext.Controllers.Admin.SaveApplication(value);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Writes the server name from CHelps.GetServerName into one XML file. The file is first
        /// looked for under the parent of the config folder through fixed subfolders, then at a
        /// fixed fallback path. If neither exists, or the XPath matches nothing, nothing is written
        /// and 0 is still returned.
        /// </summary>
        public int UpdateServerNameInConfig()
        {
            try
            {
                // Directory.GetParent goes one level up from ConfigPath, so the file paths are
                // built beside the config folder, not inside it.
                string directory = Directory.GetParent(TWS_Context.CContext.ConfigPath).ToString();
                string serverName = TWS_Context.CHelps.GetServerName(false);

                string filePath = directory + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8346) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8368) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8390);
                if (!File.Exists(filePath))
                {
                    // The fallback path is used as it stands, without the config-relative
                    // directory.
                    filePath = StringTable.dIUvisJocY(8414);
                }
                if (File.Exists(filePath))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(filePath);
                    XmlNode node = xdoc.SelectSingleNode(StringTable.dIUvisJocY(8556));
                    if (node != null)
                    {
                        // XmlNode.Value can be set on attributes and text nodes; on an element it
                        // throws InvalidOperationException, which lands in the catch and returns
                        // -10.
                        node.Value = serverName;
                        xdoc.Save(filePath);
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Updates two nodes in each of two XML files whose paths share most folders and differ in
        /// two of them. A missing file is skipped. A file is saved only when both XPath nodes are
        /// found, and then both get the same server name.
        /// </summary>
        public int UpdateServerNames()
        {
            try
            {
                string directory = Directory.GetParent(TWS_Context.CContext.ConfigPath).ToString();
                string serverName = TWS_Context.CHelps.GetServerName(false);

                string filePath1 = directory + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8610) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8642) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8672) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8704) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8724) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8368) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8746) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8764) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8774);
                string filePath2 = directory + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8800) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8642) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8672) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8704) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8724) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8368) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8824) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8764) + Path.DirectorySeparatorChar + StringTable.dIUvisJocY(8774);

                // Each file is handled separately, so the first can be updated while the second is
                // missing or lacks a node.
                if (File.Exists(filePath1))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(filePath1);
                    XmlNode node1 = xdoc.SelectSingleNode(StringTable.dIUvisJocY(8840));
                    XmlNode node2 = xdoc.SelectSingleNode(StringTable.dIUvisJocY(8880));
                    if (node1 != null && node2 != null)
                    {
                        node1.Value = serverName;
                        node2.Value = serverName;
                        xdoc.Save(filePath1);
                    }
                }

                if (File.Exists(filePath2))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(filePath2);
                    XmlNode node1 = xdoc.SelectSingleNode(StringTable.dIUvisJocY(8840));
                    XmlNode node2 = xdoc.SelectSingleNode(StringTable.dIUvisJocY(8880));
                    if (node1 != null && node2 != null)
                    {
                        node1.Value = serverName;
                        node2.Value = serverName;
                        xdoc.Save(filePath2);
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Registers one bundled sound file as media when no usable record exists. With an empty
        /// applicationGuid the file goes under CAL. With a duration of 0 the duration is derived
        /// from the file size.
        /// </summary>
        private void AddSoundFile(string name, string extension = ".mp3", int duration = 0, string applicationGuid = "")
        {
            // IsNullOrWhiteSpace treats null, empty and blank Guids alike, so any of them falls
            // back to CAL.
            string mediaApplicationGuid = string.IsNullOrWhiteSpace(applicationGuid) ? CTwsApplicationsGuids.CAL : applicationGuid;
            FileInfo fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(8914) + name + extension);
            // Looked up by name only, so the extension plays no part in matching an existing
            // record.
            CResult<CMediaFile> textFile = CContext.Controllers.MediaFiles.GetTelvirexMediaByName(name, "", "");

            // A stored record whose file is gone is deleted only when the bundled file exists to
            // replace it, so a record is never removed without a new one being added.
            if (textFile != null && textFile.Result != null && !File.Exists(textFile.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteMedia(textFile.Result.Guid);
                textFile = null;
            }
            if (textFile == null || textFile.Result == null)
            {
                if (fileInfo.Exists)
                {
                    // The derived duration is Length * 8 / 128 in integer arithmetic; a
                    // 16,000-byte file gives 128,000 / 128 = 1000.
                    CContext.Controllers.MediaFiles.AddTelvirexMedia(mediaApplicationGuid, name, fileInfo.FullName, DataURL + StringTable.dIUvisJocY(8942) + name + extension, duration == 0 ? Convert.ToInt32(fileInfo.Length * 8 / 128) : duration);
                }
            }
        }

        /// <summary>
        /// Registers three default announcements from bundled files: the first looked up with an
        /// empty state, the other two with fixed states. Each follows the same rule as
        /// AddSoundFile: a record whose file has vanished is replaced only if the bundled file
        /// exists, and nothing is added when the bundled file is missing.
        /// </summary>
        private void FillMediaFiles()
        {
            FileInfo fileInfo = null;
            CResult<CMediaFile> result = null;
            // One CMediaFile is reused for all three saves. Guid, Path, Duration and URL are set
            // again before each save, but State is set only for the second and third.
            CMediaFile cMediaFile = new CMediaFile();
            cMediaFile.ApplicationGuid = CTwsApplicationsGuids.MAL;
            cMediaFile.Name = StringTable.dIUvisJocY(8970);
            cMediaFile.MediaType = EMediaTWSType.CALL_WAITING;
            cMediaFile.DateStart = DateTime.MinValue;
            cMediaFile.DateEnd = DateTime.MinValue;
            fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(8988));
            // The first announcement is removed through a dedicated delete call; the two with a
            // state are deleted by their Guid.
            result = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(string.Empty, "", true);
            if (result != null && result.Result != null && !File.Exists(result.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteDefaultTELVIREXAnnouncement();
                result = null;
            }
            if (result == null || result.Result == null)
            {
                if (fileInfo.Exists)
                {
                    cMediaFile.Guid = "";
                    cMediaFile.Path = fileInfo.FullName;
                    // Same size-based duration as AddSoundFile; a 32,000-byte file gives 256,000 /
                    // 128 = 2000.
                    cMediaFile.Duration = Convert.ToInt32(fileInfo.Length * 8 / 128);
                    cMediaFile.URL = DataURL + StringTable.dIUvisJocY(9084);
                    CContext.Controllers.MediaFiles.SaveAnnouncement("", "", cMediaFile, null);
                }
            }
            fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(9180));
            // The state passed to the lookup is the same value assigned to State below, so a saved
            // record is found by the same call on the next run.
            result = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(string.Empty, StringTable.dIUvisJocY(9282), false);
            if (result != null && result.Result != null && !File.Exists(result.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteMedia(result.Result.Guid);
                result = null;
            }
            if (result == null || result.Result == null)
            {
                if (fileInfo.Exists)
                {
                    cMediaFile.Guid = "";
                    cMediaFile.Path = fileInfo.FullName;
                    cMediaFile.Duration = Convert.ToInt32(fileInfo.Length * 8 / 128);
                    cMediaFile.URL = DataURL + StringTable.dIUvisJocY(9290);
                    cMediaFile.State = StringTable.dIUvisJocY(9282);
                    CContext.Controllers.MediaFiles.SaveAnnouncement("", "", cMediaFile, null);
                }
            }
            fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(9392));
            result = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(string.Empty, StringTable.dIUvisJocY(9494), false);
            if (result != null && result.Result != null && !File.Exists(result.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteMedia(result.Result.Guid);
                result = null;
            }
            if (result == null || result.Result == null)
            {
                if (fileInfo.Exists)
                {
                    cMediaFile.Guid = "";
                    cMediaFile.Path = fileInfo.FullName;
                    cMediaFile.Duration = Convert.ToInt32(fileInfo.Length * 8 / 128);
                    cMediaFile.URL = DataURL + StringTable.dIUvisJocY(9502);
                    cMediaFile.State = StringTable.dIUvisJocY(9494);
                    CContext.Controllers.MediaFiles.SaveAnnouncement("", "", cMediaFile, null);
                }
            }
        }

        /// <summary>
        /// Same three-step registration as FillMediaFiles for the user-level default announcements,
        /// with their own bundled files, lookup calls and delete call for the first one.
        /// </summary>
        private void FillUserMediaFiles()
        {
            FileInfo fileInfo = null;
            CResult<CMediaFile> result = null;
            // The reused object follows the same rules as in FillMediaFiles, and the two states
            // match the ones used there.
            CMediaFile cMediaFile = new CMediaFile();
            cMediaFile.ApplicationGuid = CTwsApplicationsGuids.MAL;
            cMediaFile.Name = StringTable.dIUvisJocY(9604);
            cMediaFile.MediaType = EMediaTWSType.CALL_WAITING;
            cMediaFile.DateStart = DateTime.MinValue;
            cMediaFile.DateEnd = DateTime.MinValue;
            fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(9632));
            result = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(string.Empty, "", true);
            if (result != null && result.Result != null && !File.Exists(result.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteDefaultUserTELVIREXAnnouncement();
                result = null;
            }
            if (result == null || result.Result == null)
            {
                if (fileInfo.Exists)
                {
                    cMediaFile.Guid = "";
                    cMediaFile.Path = fileInfo.FullName;
                    cMediaFile.Duration = Convert.ToInt32(fileInfo.Length * 8 / 128);
                    cMediaFile.URL = DataURL + StringTable.dIUvisJocY(9738);
                    CContext.Controllers.MediaFiles.SaveAnnouncement("", "", cMediaFile, null);
                }
            }
            fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(9844));
            result = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(string.Empty, StringTable.dIUvisJocY(9282), false);
            if (result != null && result.Result != null && !File.Exists(result.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteMedia(result.Result.Guid);
                result = null;
            }
            if (result == null || result.Result == null)
            {
                if (fileInfo.Exists)
                {
                    cMediaFile.Guid = "";
                    cMediaFile.Path = fileInfo.FullName;
                    cMediaFile.Duration = Convert.ToInt32(fileInfo.Length * 8 / 128);
                    cMediaFile.URL = DataURL + StringTable.dIUvisJocY(9956);
                    cMediaFile.State = StringTable.dIUvisJocY(9282);
                    CContext.Controllers.MediaFiles.SaveAnnouncement("", "", cMediaFile, null);
                }
            }
            fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(10068));
            result = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(string.Empty, StringTable.dIUvisJocY(9494), false);
            if (result != null && result.Result != null && !File.Exists(result.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteMedia(result.Result.Guid);
                result = null;
            }
            if (result == null || result.Result == null)
            {
                if (fileInfo.Exists)
                {
                    cMediaFile.Guid = "";
                    cMediaFile.Path = fileInfo.FullName;
                    cMediaFile.Duration = Convert.ToInt32(fileInfo.Length * 8 / 128);
                    cMediaFile.URL = DataURL + StringTable.dIUvisJocY(10180);
                    cMediaFile.State = StringTable.dIUvisJocY(9494);
                    CContext.Controllers.MediaFiles.SaveAnnouncement("", "", cMediaFile, null);
                }
            }
        }

        /// <summary>
        /// Registers one language file for an application short name. The file path and URL are
        /// built from DataPath or DataURL, the short name, the file name and a fixed extension. The
        /// short name is turned into the application Guid with CTwsApplicationsGuids.Get, and the
        /// duration is derived from the file size as in AddSoundFile.
        /// </summary>
        private void FillLangFilesForApplication(string ApplicationShortName, string FileName)
        {
            FileInfo fileInfo = new FileInfo(DataPath + StringTable.dIUvisJocY(10292) + ApplicationShortName + StringTable.dIUvisJocY(10330) + FileName + StringTable.dIUvisJocY(10336));
            // Looked up by file name only, not by application, with the same delete-and-replace
            // rule as AddSoundFile.
            CResult<CMediaFile> textFile = CContext.Controllers.MediaFiles.GetTelvirexMediaByName(FileName, "", "");

            if (textFile != null && textFile.Result != null && !File.Exists(textFile.Result.Path) && fileInfo.Exists)
            {
                CContext.Controllers.MediaFiles.DeleteMedia(textFile.Result.Guid);
                textFile = null;
            }
            if (textFile == null || textFile.Result == null)
            {
                if (fileInfo.Exists)
                {
                    CContext.Controllers.MediaFiles.AddTelvirexMedia(CTwsApplicationsGuids.Get(ApplicationShortName), FileName, fileInfo.FullName, DataURL + StringTable.dIUvisJocY(10348) + ApplicationShortName + StringTable.dIUvisJocY(10386) + FileName + StringTable.dIUvisJocY(10336), Convert.ToInt32(fileInfo.Length * 8 / 128));
                }
            }
        }

        /// <summary>
        /// Registers five sound files: four under the default application with one shared extension
        /// and a size-based duration, and one under SRV with a different extension and a fixed
        /// duration of 2300.
        /// </summary>
        private void FillSoundFiles()
        {
            AddSoundFile(StringTable.dIUvisJocY(10392), StringTable.dIUvisJocY(10434), 0, "");
            AddSoundFile(StringTable.dIUvisJocY(10446), StringTable.dIUvisJocY(10434), 0, "");
            AddSoundFile(StringTable.dIUvisJocY(10502), StringTable.dIUvisJocY(10434), 0, "");
            AddSoundFile(StringTable.dIUvisJocY(10538), StringTable.dIUvisJocY(10434), 0, "");
            // A non-zero duration is used as given, so this file's size plays no part in its
            // stored duration.
            AddSoundFile(StringTable.dIUvisJocY(10580), StringTable.dIUvisJocY(10336), 2300, CTwsApplicationsGuids.SRV);
        }

        /// <summary>
        /// Registers the language files for three applications. The short names come from the same
        /// string-table entries that give the CNF, RUL and MAL short names in
        /// CreateDefaultApplications, so file paths and Guid lookups follow those short names.
        /// </summary>
        private void FillLanguageFiles()
        {
            FillLangFilesForApplication(StringTable.dIUvisJocY(7540), StringTable.dIUvisJocY(10636));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7540), StringTable.dIUvisJocY(10684));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7490), StringTable.dIUvisJocY(10776));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7490), StringTable.dIUvisJocY(10850));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(10926));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(10978));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11018));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11098));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11168));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11234));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11304));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11362));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11418));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11490));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11550));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11672));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11746));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11810));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11872));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11930));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(11992));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12042));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12098));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12162));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12218));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12306));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12390));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12438));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12488));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12558));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12630));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12702));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12774));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12852));
            FillLangFilesForApplication(StringTable.dIUvisJocY(7416), StringTable.dIUvisJocY(12926));
        }
    }
}

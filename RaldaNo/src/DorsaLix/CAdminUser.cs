/*
 * Describes an admin account: identity, login and contact details, the role it holds, and the
 * companies and containers it can reach. The role appears both as RoleGuid/RoleName and as the
 * full CAdminRole in Role, and nothing here keeps the two in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CAdminUser
    {
        [DataMember(EmitDefaultValue = false)]
        public string Guid { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Username { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Firstname { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Lastname { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Company { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string PhoneNumber { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string RoleGuid { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string RoleName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public EInstallType InstallType { get; set; }

        /// <summary>
        /// Marked obsolete and, unlike the neighbouring fields, carries no DataMember attribute;
        /// per its message, the super-user flag is read from Role instead.
        /// </summary>
        [Obsolete("Not use in v5 => Use Role.IsSuperUser")]
        public bool IsSuperUser { get; set; }

        /// <summary>
        /// Initialized to true, so a newly constructed account is enabled until set otherwise.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsEnabled { get; set; } = true;

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DateTime? CreateOn { get; set; }

        /// <summary>
        /// The guid lists and the CMiniData lists below are separate properties; filling one does
        /// not fill the other.
        /// </summary>
        public List<string> ContainersGuids { get; set; }
        public List<string> CompaniesGuids { get; set; }


        public List<CMiniData> CompaniesList { get; set; }
        public List<CMiniData> ContainersList { get; set; }

        public CAdminRole Role { get; set; }

    }
}

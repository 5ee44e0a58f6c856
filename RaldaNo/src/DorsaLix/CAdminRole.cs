/*
 * Models an admin role as a list of per-area permission entries (CRole), each with read, create,
 * update, delete and visible flags. SetHierarchy condenses those entries into one integer score
 * kept in Hierarchy, and Get looks up one entry by its ERole id. Hierarchy only changes when
 * SetHierarchy is called, so it goes stale after Roles or any flag is edited until the method runs
 * again.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RaldaNo;

namespace DorsaLix
{
    public class CAdminRole
    {
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public ERoleType Type { get; set; }
        [DataMember]
        public EInstallType InstallType { get; set; }
        [DataMember]
        public int Hierarchy { get; set; }
        [DataMember]
        public bool IsSuperUser { get; set; }
        [DataMember]
        public List<CRole> Roles { get; set; }

        /// <summary>
        /// Score = sum over Roles of (number of true bool properties) × (int)Id. Example: an entry
        /// whose Id casts to 4 with only Read and Visible true adds 2 × 4 = 8. Roles must not be
        /// null or the loop throws.
        /// </summary>
        public void SetHierarchy()
        {
            int h = 0;
            foreach (CRole role in Roles)
            {
                // Only bool properties are counted; other properties such as Name may be null.
                int count = role.GetType().GetProperties().Where(u => u.PropertyType == typeof(bool) && (bool)u.GetValue(role) == true).Count();
                h += count * (int)role.Id;
            }
            Hierarchy = h;
        }

        /// <summary>
        /// Returns the first entry whose Id matches, so later duplicates are never seen; null when
        /// none matches.
        /// </summary>
        public CRole Get(ERole role)
        {
            return Roles.FirstOrDefault(u => u.Id == role);
        }
    }

    public class CRole
    {
        [DataMember]
        public ERole Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Read { get; set; }

        [DataMember]
        public bool Create { get; set; }

        [DataMember]
        public bool Update { get; set; }

        [DataMember]
        public bool Delete { get; set; }
        [DataMember]
        public bool Visible { get; set; }

        public void SetAll(bool value)
        {
            Read = value;
            Create = value;
            Update = value;
            Delete = value;
            Visible = value;
        }

        /// <summary>
        /// Visible is derived rather than passed: it is true when any of the four rights is
        /// granted, e.g. Set(false, true, false, false) leaves Visible true.
        /// </summary>
        public void Set(bool create, bool read, bool update, bool delete)
        {
            Read = read;
            Create = create;
            Update = update;
            Delete = delete;
            Visible = create || read || update || delete;
        }
    }
}

/*
 * Holds one on/off flag per application code plus a contact-creation flag.
 * SetAuthorizedApplications rebuilds the flags from a list of granted codes by reflection, so a
 * new bool property is picked up there without further code.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenvoTec
{
    public class CAuthorizations
    {
        public bool TWS_CAL { get; private set; }
        public bool TWS_ALT { get; private set; }
        public bool TWS_PHP { get; private set; }
        public bool TWS_VIP { get; private set; }
        public bool TWS_MAL { get; private set; }
        public bool TWS_RUL { get; private set; }
        public bool TWS_REC { get; private set; }
        public bool TWS_VIS { get; private set; }
        public bool TWS_STA { get; private set; }
        public bool TWS_STE { get; private set; }
        public bool TWS_CNV { get; private set; }
        public bool TWS_CNF { get; private set; }
        public bool TWS_TLK { get; private set; }
        public bool TWS_POR { get; private set; }
        public bool TWS_OMK { get; private set; }
        public bool TWS_NVW { get; private set; }
        public bool TWS_RCC { get; private set; }
        public bool TWS_MSR { get; private set; }
        public bool TWS_SMT { get; private set; }
        public bool TWS_SAL { get; private set; }
        public bool CanCreateContact { get; set; }

        public void SetAuthorizedApplications(IEnumerable<string> authorizedApplications)
        {
            System.Reflection.PropertyInfo[] pis = GetType().GetProperties(); ;
            foreach (System.Reflection.PropertyInfo pi in pis)
                pi.SetValue(this, authorizedApplications.Any(u => (u == pi.Name.Replace('_', '-'))));
        }
    }
}

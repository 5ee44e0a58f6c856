/*
 * Persists dashboard statistics settings as one JSON string in
 * ZenvoTec.CParameters.Instance.StatsParameters. Load never returns null: blank, null or
 * unreadable data all give an instance with empty lists. After loading, the two Init methods turn
 * the stored guid and type-name pairs of each CStatsDatasExt into display objects taken from the
 * people manager, the current user or the phone-queue preferences.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DaldaLia;

namespace BelteVel.StatsManager
{
    public class CStatsParameters
    {
        /// <summary>
        /// Serialisation des paramètres
        /// </summary>
        public void Save()
        {
            var serializedGet = JsonConvert.SerializeObject(this);
            ZenvoTec.CParameters.Instance.StatsParameters.TypedValue = serializedGet;
        }

        /// <summary>
        /// Récupération des paramètres
        /// </summary>
        /// <returns>Le paramètre désérialisé</returns>
        public static CStatsParameters Load()
        {
            try
            {
                if ( string.IsNullOrWhiteSpace( ZenvoTec.CParameters.Instance.StatsParameters.TypedValue ) )
                    return new CStatsParameters( );
                var tmp = JsonConvert.DeserializeObject<CStatsParameters>(ZenvoTec.CParameters.Instance.StatsParameters.TypedValue);
                if (tmp == null)
                    tmp = new CStatsParameters();

                // Json.NET assigns null when the JSON holds an explicit null, so both dashboard
                // lists are reset to empty to spare callers a null check.
                if (tmp.StatsForDashboard == null)
                    tmp.StatsForDashboard = new List<CStatsDatasExt>();
                if (tmp.QueuesForDashboard == null)
                    tmp.QueuesForDashboard = new List<CStatsDatasExt>();

                return tmp;
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON, is logged and replaced by default settings
                // instead of propagating.
                TWS_Logger.CLogger.Error(ex);
                return new CStatsParameters();
            }
        }

        /// <summary>
        /// Iniitalisation des stats
        /// </summary>
        public async Task InitStatsFromParameters()
        {
            await initFromParameters(StatsForDashboard);
        }

        public async Task InitQueuesFromParameters()
        {
            await initFromParameters(QueuesForDashboard);
        }

        async Task initFromParameters(List<CStatsDatasExt> forDashboard)
        {
            try
            {
                if (forDashboard != null)
                {
                    foreach (var stat in forDashboard)
                    {
                        // The collection is replaced rather than added to, so running this again
                        // rebuilds the owners from Guids without duplicates.
                        stat.OwnersStats = new System.Collections.ObjectModel.ObservableCollection<ZenvoTec.Interfaces.ITwsDisplay>();
                        foreach (var kvp in stat.Guids)
                        {
                            try
                            {
                                ZenvoTec.Interfaces.ITwsDisplay tmp = null;
                                // Each Guids entry pairs a guid key with a type name compared
                                // against Type.Name, without namespace; an entry that matches none
                                // of the three types resolves to nothing and is skipped.
                                if (kvp.Value == typeof(ZenvoTec.CContactExt).Name)
                                    tmp = await TWS_Manager.CTwsManager.PeopleManager.GetPersonAsync(kvp.Key, false);
                                if (kvp.Value == typeof(ZenvoTec.CContactsListExt).Name)
                                {
                                    // A list guid that is not among the lists returned by
                                    // GetAllMyListsAsync(true) falls back to the current user's
                                    // own contact.
                                    if ((await TWS_Manager.CTwsManager.PeopleManager.GetAllMyListsAsync(true)).Any(u => u.Guid == kvp.Key))
                                        tmp = TWS_Manager.CTwsManager.PeopleManager.GetListByGuid(kvp.Key);
                                    else
                                        tmp = ViewModelLocator.CurrentUser.Contact;
                                }
                                if (kvp.Value == typeof(CStatsPhoneQueue).Name)
                                    tmp = StatsVM.StatsPreferencesViewModel.Instance.StatsPhoneQueues.FirstOrDefault(u => u.Guid == kvp.Key);
                                if (tmp != null)
                                    stat.OwnersStats.Add(tmp);
                            }
                            catch (Exception ex)
                            {
                                // Caught per entry, so one failing lookup drops only that owner
                                // and the remaining entries still resolve.
                                TWS_Logger.CLogger.Error(ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        #region properties
        public List<CStatsDatasExt> StatsForDashboard { get; set; } = new List<CStatsDatasExt>( );

        public List<CStatsDatasExt> QueuesForDashboard { get; set; } = new List<CStatsDatasExt>();

        public List<string> DontShowQueues { get; set; } = new List<string>();
        #endregion
    }
}

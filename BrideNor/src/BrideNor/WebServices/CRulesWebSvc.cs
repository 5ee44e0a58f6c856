using System;
using DorsaLix;
using RaldaNo;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using ZenvoTec.Interfaces.WebServices;
using ZenvoTec.Extensions;

namespace BrideNor.WebServices
{
    /// <summary>
    /// Each method wraps a synchronous call on the service channel in Task.Run, so the calling
    /// thread is not blocked while the remote call runs; the channel itself is still used
    /// synchronously on a pool thread.
    /// </summary>
    public class CRulesWebSvc : CBaseWebSvc<BelraRia.IRulesService>, IRules
    {
        public CRulesWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            remoteAddress = @"{0}://{1}:{2}/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx";
            // Must run after remoteAddress is assigned, because the address template is only known
            // here and the base constructor has already run without it.
            SetRemoteAddress();
        }



        /// <summary>
        /// Récupère tous les profils de règles de l'utilisateur authentifié.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        public async Task<CResult<ObservableCollection<CProfile>>> TWS_GetProfilesAsync(string guidToken)
        {
            // Faults from the remote call are not caught here; they surface as exceptions from the
            // awaited task.
            return await Task.Run(() =>
            {
                return Channel.TWS_GetProfiles(guidToken);
            });
        }


        /// <summary>
        /// Retourne la règle de plus haut niveau d'un utilisateur externe en fonction des règles qu'il autorise à l'utilisateur authentifié comme contact principal.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidUserContact">Le GUID de l'utilisateur externe dont-on veut la règle de plus haut niveau.</param>
        public async Task<CResult<string>> TWS_GetTopUserRuleStateAsync(string guidToken, string guidUserContact)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_GetTopUserRuleState(guidToken, guidUserContact);
            });
        }


        /// <summary>
        /// Définit le profil actif de l'utilisateur authentifié.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidProfile">Le GUID du profil à définir actif.</param>
        public async Task<CResult<CProfile>> TWS_SetActiveProfileAsync(string guidToken, string guidProfile)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_SetActiveProfile(guidToken, guidProfile);
            });
        }


        /// <summary>
        /// Modifie l'état d'activation d'une règle.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidProfile">Le GUID du profil contenant la règle.</param>
        /// <param name="state">Le nouvel état d'activation de la règle</param>
        /// <param name="guidRule">Le GUID de la règle dont-on veut modifier l'état d'activation.</param>
        public async Task<CResult<CProfile>> TWS_SetActivationStateAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_SetActivationState(applicationShortName, guidProfile, guidToken, guidRule, state);
            });
        }


        /// <summary>
        /// Supprime le profil spécifié.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidProfile">Le GUID du profil à supprimer.</param>
        public async Task<CResult> TWS_DeleteProfileAsync(string guidToken, string guidProfile)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_DeleteProfile(guidToken, guidProfile);
            });
        }


        /// <summary>
        /// Supprime la règle spécifiée.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidProfile">Le GUID du profil auquel la règle appartient.</param>
        /// <param name="guidRule">Le GUID de la règle à supprimer.</param>
        public async Task<CResult<CProfile>> TWS_DeleteRuleAsync(string applicationShortName, string guidProfile, string guidToken, string guidRule)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_DeleteRule(applicationShortName, guidProfile, guidToken, guidRule);
            });
        }
        

        /// <summary>
        /// Retourne le nom partagé de la règle de plus haut niveau d'un utilisateur externe en fonction des règles qu'il autorise à l'utilisateur authentifié comme contact principal.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidUserContact">Le GUID de l'utilisateur externe dont-on veut le nom du partage de la règle de plus haut niveau.</param>
        public async Task<CResult<string>> TWS_GetTopUserRuleSharedNameAsync(string guidToken, string guidUserContact)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_GetTopUserRuleSharedName(guidToken, guidUserContact);
            });
        }


        /// <summary>
        /// Enregistre le profil spécifié.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="profile">Le profil à enregistrer.</param>
        public async Task<CResult<CProfile>> TWS_SaveProfileAsync(string guidToken, CProfile profile)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_SaveProfile(guidToken, profile);
            });
        }


        /// <summary>
        /// Enregistre la règle.
        /// </summary>
        /// <param name="applicationShortName">The application short name.</param>
        /// <param name="guidProfile">The GUID of the profile containing the saved rule.</param>
        /// <param name="guidToken">The authentication user token.</param>
        /// <param name="rule">The rule to save.</param>
        public async Task<CResult<CProfile>> TWS_SaveRuleAsync(string applicationShortName, string guidProfile, string guidToken, CRule rule)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_SaveRule(applicationShortName, guidProfile, guidToken, rule);
            });
        }


        /// <summary>
        /// Recherche des règles avec un filtre.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidType">Le type de GUID à rechercher.</param>
        /// <param name="search">Le filtre de recherche.</param>
        public async Task<ObservableCollection<CMiniData>> TWS_SearchForRulesFilterAsync(string guidToken, EGuidType guidType, string search)
        {
            return await Task.Run(() =>
            {
                // The conversion runs on the pool thread, so no UI dispatcher context is involved
                // in building the collection.
                return Channel.TWS_SearchForRulesFilter(guidToken, guidType, search).ToObservableCollection();
            });
        }


        /// <summary>
        /// Définit le numéro sortant du profil.
        /// </summary>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="guidProfile">Le GUID du profile à modifier.</param>
        /// <param name="outNumber">Le nouveau numéro sortant.</param>
        public async Task<CResult<CProfile>> TWS_SetOutNumberInProfileAsync(string guidToken, string guidProfile, string outNumber)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_SetOutNumberInProfile(guidToken, guidProfile, outNumber);
            });
        }


        /// <summary>
        /// Récupère le profil avec les règles qui sont à l'utilisateur authentifié.
        /// </summary>
        /// <param name="appShortName">Le nom court de l'application qui appelle cette méthode.</param>
        /// <param name="guidProfile">Le GUID du profil à chercher, si non spécifié, on récupère le profil actif.</param>
        /// <param name="guidToken">Le GUID du token d'authentification utilisateur.</param>
        public async Task<CResult<CProfile>> TWS_GetUserRulesAsync(string appShortName, string guidProfile, string guidToken)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_GetUserRules(appShortName, guidProfile, guidToken);
            });
        }
    }
}

/*
 * Maintains the RuleInfo text of user contacts, which describes each one's active forwarding rule.
 * At construction it subscribes to rule-activation events, then asks the rules web service for
 * every user contact's top rule state. Later events overwrite RuleInfo for the matching contact.
 * setRuleInfo turns a rule state into the localized "active rule : name -> target" text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BrideNor;

namespace DaldaLia.ViewModels.Contacts
{
    /// <summary>
    /// classe qui gere les regles actives des utilisateurs
    /// </summary>
    public class CRulesActivationManager
    {

        #region constructeurs
        public CRulesActivationManager()
        {
            this.initMessenger();
            this.initAll();
        }
        #endregion


        #region methods

        private void initMessenger()
        {
            CMessengerManager.GENERICEVENT_RULEACTIVATIONEVENT.Receive(this, this.onRuleActivationEvent);
        }

        private void onRuleActivationEvent(NotificationMessage<CGenericRuleEvent> obj)
        {
            try
            {
                var ruleEvent = obj.Content;

                // Events without a user guid or without any rule states are ignored.
                if(ruleEvent != null && !string.IsNullOrEmpty(ruleEvent.UserGuid) && ruleEvent.RuleStates != null && ruleEvent.RuleStates.Count > 0)
                {
                    // Only a contact that is a user and whose PersonGuid equals the event's
                    // UserGuid is updated; the first match in MyPeople is used.
                    var contact = ViewModelLocator.Instance.ContactsManager.MyPeople.
                                       FirstOrDefault(c => c.Contact.IsUser && c.Contact.PersonGuid == ruleEvent.UserGuid);
                    if (contact != null)
                    {
                        // The first state marked ACTIVE is used; when none is, FirstOrDefault
                        // yields the default SRuleState value.
                        var rule = ruleEvent.RuleStates.FirstOrDefault(u => u.ActivationState == ERuleActivationState.ACTIVE);

                        contact.RuleInfo = this.setRuleInfo(rule);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private string setRuleInfo(SRuleState ruleOn)
        {
            string result = null;

            // An empty rule name yields null, which leaves the contact with no rule text.
            if (!string.IsNullOrEmpty(ruleOn.Name))
            {
                // The placeholder name is replaced with its localized form in the rule state
                // itself before the text is built.
                if(ruleOn.Name == "[NewRuleCreation_Name]")
                {
                    ruleOn.Name = Language.NewRuleCreation_Name;
                }
                result = $"{Language.ActiveRule} : {ruleOn.Name}";
                if (!string.IsNullOrEmpty(ruleOn.ForwardNunber))
                {
                    // The forwarding target is matched in lower case: "outnumber" and "vmnumber"
                    // map to localized labels, and anything else is shown as it is. Example: name
                    // "Night" with target "VMNumber" gives "<ActiveRule> : Night -> <VoiceMail>".
                    if (ruleOn.ForwardNunber.ToLower() == "outnumber")
                    {
                        result = $"{result} -> {Language.OutNumber}";
                    }
                    else if (ruleOn.ForwardNunber.ToLower() == "vmnumber")
                    {
                        result = $"{result} -> {Language.VoiceMail}";
                    }
                    else
                    {
                        result = $"{result} -> {ruleOn.ForwardNunber}";
                    }
                }
            }

            return result;
        }

        private async void initAll()
        {

            await Task.Factory.StartNew(() =>
            {
                // The loop over MyPeople runs on a pool thread, and each call dispatches its own
                // work to the UI thread.
                ViewModelLocator.Instance.ContactsManager.MyPeople.ForEach(async c => await this.initContactExtRuleInfo(c));
            });
        }

        private async Task initContactExtRuleInfo(CContactExt c)
        {
            // Runs on the UI thread; the web call is awaited inside, so RuleInfo is assigned there
            // too. The lambda runs as async void, so its failures are logged inside it.
            await SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(async () =>
            {
                try
                {
                if (!string.IsNullOrEmpty(c.Guid) && c.Contact.IsUser)
                {
                    // Only contacts that have a Guid and are users are queried, using the token
                    // guid of MyUser.
                    CResult<string> res = await CWebServicesManager.Instance.Rules.TWS_GetTopUserRuleStateAsync(
                        ViewModelLocator.Instance.Main.MyUser.Token.Guid, c.Guid);

                    if (res.Ok)
                    {
                        // A successful result holds JSON for one SRuleState; a failed call clears
                        // RuleInfo.
                        var state = JsonConvert.DeserializeObject<SRuleState>(res.Result);
                        c.RuleInfo = this.setRuleInfo(state);
                    }
                    else
                    {
                        c.RuleInfo = null;
                    }
                }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
        }

        #endregion
    }
}

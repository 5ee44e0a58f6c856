/*
 * Places an outgoing call. A cache marker and a static semaphore space out and serialise calls.
 * The method then rejects blacklisted, empty or self-directed numbers and may add a bypass prefix.
 * Finally it dispatches by action type to the web service, the softphone, the phone through IoC,
 * or Akio. The single-argument overload delegates with no contact.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Threading;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class MakeCall : CActionCall
    {
        /// <summary>
        /// Static, so every MakeCall instance shares it, and with a count of 1 only one call
        /// proceeds at a time.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        public MakeCall(string value) : base(value)
        {
        }
        public async override Task GoAsync(string number, CContactExt contactExt)
        {
            try
            {
                // A cache entry under this key marks that a call was started recently.
                var obj = CachingInSec.IsObjectFromCache("ActionCallMakeCall");
                CLogger.Trace($"Add cache MakeCall: exists={obj != null} - nber={number}");
                // The first call adds the marker and goes on immediately; a call made while the
                // marker is still cached first waits 400 ms, then queues on the semaphore.
                if (obj == null)
                {
                    CachingInSec.AddObjectInCache<string>("ActionCallMakeCall", 1, "ActionCallMakeCall");
                }
                else
                {
                    await Task.Delay(400);
                }

                await _semaphoreSlim.WaitAsync();

                // The return still passes through finally, which releases the semaphore.
                if (CBlacklist.Contains(number) || CBlacklist.ContainsDeliveredOut())
                {
                    return;
                }

                // With the override rule on and a non-blank code, the code is prepended; for
                // example, a code of 12 and a number of 3456 dial 123456.
                if (ViewModelLocator.Parameters.IsOverrideRule.TypedValue && !string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.BYPASSFORWARDCODE.TypedValue))
                {
                    number = ViewModelLocator.Parameters.BYPASSFORWARDCODE.TypedValue + number;
                }

                // Checked after any prefix has been added.
                if (string.IsNullOrWhiteSpace(number))
                {
                    throw new Exception("failed makecall, number empty");
                }

                // The comparison uses the possibly prefixed number against the user's monitored
                // device.
                if (ViewModelLocator.CurrentUser.MonitoredDevice.Number == number)
                {
                    throw new Exception("failed makecall, number is yours");
                }

                switch (GetCallActionType())
                {
                    default:
                        return;

                    case ECallActionType.WebService:
                        await CWebServicesManager.Instance.Toolkit.TWS_MakeCallAsync(TokenGuid, CurrentNumber, number);
                        break;

                    case ECallActionType.Softphone:
                        // When the current number is not the profile's out number, the call goes
                        // through CCurrentNumberAction built from both numbers.
                        if (CurrentNumber != ViewModelLocator.CurrentUser.SelectedProfile.OutNumber)
                        {
                            var action = new CCurrentNumberAction(GetSoftphone(), CurrentNumber, ViewModelLocator.CurrentUser.SelectedProfile.OutNumber);
                            action.MakeCall(number);
                        }
                        else
                        {
                            GetSoftphone().MakeCall(number, contactExt:contactExt);
                            // After the softphone call starts, speaker mode is switched off.
                            GetSoftphone().SpeakerCallMode(false);
                        }
                        break;

                    case ECallActionType.Phone:
                        // The Phone type resolves IActionCall from the default IoC container and
                        // calls through it.
                        await SimpleIoc.Default.GetInstance<IActionCall>().CallInPhone(number);
                        break;

                    case ECallActionType.Akio:
                        GetAkioUnified().MakeCall(number);
                        break;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            finally
            {
                // Runs on every exit path, including the early returns and logged exceptions.
                _semaphoreSlim.Release();
            }
        }

        public async override Task GoAsync(string number)
        {
            await GoAsync(number, null);
        }
    }
}

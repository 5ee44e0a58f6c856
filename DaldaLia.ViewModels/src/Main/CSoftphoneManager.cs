/*
 * Starts, registers and unregisters the softphone held in the SimpleIoc container, doing the work
 * on background tasks. `Init` checks in order that the user is a softphone user, is authorized for
 * it, and is actually using it. An unauthorized user makes it throw, and a user not using the
 * softphone gets an error code in the result. Otherwise the instance is initialised the first
 * time, with devices, parameters, log level and log path, or re-registered when already
 * initialised but not registered. `Unregister` and `GetSoftphoneInstance` reach the same container
 * instance.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Interfaces.WebServices;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using BrideNor;

namespace DaldaLia.ViewModels.Main
{
    public static class CSoftphoneManager
    {
        /// <summary>
        /// Returns before the background work ends, so a null `ErrorMessage` reports only the
        /// checks. It is also null when the user is not a softphone user or no `ISoftphone` is
        /// registered.
        /// </summary>
        public static CResult Init()
        {
            CResult result = new() { ErrorMessage = null };
            if (ViewModelLocator.Instance.Main.MyUser.IsSoftphone)
            {
                if (ViewModelLocator.Instance.Main.MyUser.Authorizations.TWS_VIP)
                {
                    if (ViewModelLocator.Instance.Main.MyUser.IsUsingSoftphone)
                    {
                        if (SimpleIoc.Default.IsRegistered<ISoftphone>())
                        {
                            // Failures in here are logged, not reported through the result.
                            // `ServerInfos` is raised afterwards whether or not they occurred.
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                ISoftphone softphoneInstance = SimpleIoc.Default.GetInstance<ISoftphone>();
                                if (softphoneInstance is not null)
                                {
                                    if (!softphoneInstance.IsInit())
                                    {
                                        // When the first device has no DTMF method, it gets `Info`
                                        // only if the parameter text equals "Info"; any other or
                                        // missing value gives `Rfc2833`.
                                        if (ViewModelLocator.Instance.Main.MyUser.User.Devices[0].SipConfiguration.DtmfMethod == EDtmfMethod.None)
                                            ViewModelLocator.Instance.Main.MyUser.User.Devices[0].SipConfiguration.DtmfMethod = ViewModelLocator.Parameters.DefaultDTMFMethod?.TypedValue == EDtmfMethod.Info.ToString() ? EDtmfMethod.Info : EDtmfMethod.Rfc2833;
                                        // The log level is parsed from the text of the
                                        // `LevelTrace` parameter by NLog's `LogLevel.FromString`.
                                        softphoneInstance.Init(ViewModelLocator.Instance.Main.MyUser, CWebServicesManager.Instance, getDevicesForSoftphone(), getEnableSoftphoneParams(), NLog.LogLevel.FromString(ViewModelLocator.Parameters.LevelTrace.TypedValue.ToString()), TWS_Logger.CNLog.PathFile);
                                    }
                                    else if (!softphoneInstance.IsRegister())
                                    {
                                        softphoneInstance.Register();
                                    }
                                }
                                }
                                catch (Exception e)
                                {
                                    CLogger.Error(e);
                                }
                                ViewModelLocator.Instance.Main.MyUser.RaisePropertyChanged(nameof(ZenvoTec.CUser.ServerInfos));
                            });
                        }
                    }
                    else
                    {
                        result.ErrorMessage = "Not_Using_Softphone";
                    }
                }
                else
                {
                    throw new Exception("Not_Authorize_Softphone");
                }
            }
            CLogger.Info(result.ErrorMessage ?? "Init Softphone OK");
            return result;
        }

        public static void Unregister()
        {
            if (SimpleIoc.Default.IsRegistered<ISoftphone>())
            {
                Task.Factory.StartNew(() =>
                {
                    ISoftphone softphoneInstance = SimpleIoc.Default.GetInstance<ISoftphone>();
                    if (softphoneInstance is not null)
                    {
                        softphoneInstance.Unregister();
                    }
                });
            }
        }

        /// <summary>
        /// Concatenates the selections in order: audio, micro, handsfree audio, handsfree micro.
        /// Duplicates are kept.
        /// </summary>
        private static CComputerDevice[] getDevicesForSoftphone()
        {
            List<CComputerDevice> LDevicesAudioMicroselected = new List<CComputerDevice>();
            LDevicesAudioMicroselected.AddRange(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedAudioDevices);
            LDevicesAudioMicroselected.AddRange(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedMicroDevices);
            LDevicesAudioMicroselected.AddRange(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedHandfreeAudioDevices);
            LDevicesAudioMicroselected.AddRange(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SelectedHandfreeMicroDevices);
            return LDevicesAudioMicroselected.ToArray();
        }

        private static string getEnableSoftphoneParams()
        {
            try
            {
                // Yields null when the parameter object is absent, and empty text if reading it
                // throws.
                return ViewModelLocator.Parameters.EnableSoftphoneParams?.TypedValue;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return string.Empty;
            }
        }

        public static ISoftphone GetSoftphoneInstance()
        {
            // Unlike `Init` and `Unregister`, this looks up the instance without checking
            // `IsRegistered` first.
            return SimpleIoc.Default.GetInstance<ISoftphone>();
        }
    }
}

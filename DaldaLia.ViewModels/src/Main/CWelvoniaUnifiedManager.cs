/*
 * Starts and stops an optional IAkioUnified service taken from the IoC container.
 * GetWelvoniaUnifiedInstance returns null when the service is not registered, so callers can check
 * first. Init acts only when the selected presence profile is unWelvonia, and runs initialisation
 * or registration on a background task. UnInit asks any registered service to uninitialise and
 * returns a result with no error.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Interfaces.WebServices;
using BrideNor;

namespace DaldaLia.ViewModels.Main
{
    
     public class CWelvoniaUnifiedManager
    {
        #region Constructeurs


        #endregion Constructeurs

        /// <summary>
        /// Checks registration first, so an unregistered service gives null.
        /// </summary>
        public static IAkioUnified GetWelvoniaUnifiedInstance()
        {
            return SimpleIoc.Default.IsRegistered<IAkioUnified>() ? SimpleIoc.Default.GetInstance<IAkioUnified>() : null;
        }

        /// <summary>
        /// Does nothing unless the selected presence profile is unWelvonia. Setup runs on a
        /// background task, so a result with no error only means it was scheduled.
        /// </summary>
        public static CResult Init()
        {
            CResult result = new CResult { ErrorMessage = null };
            if (ViewModelLocator.Instance.Main.MyUser.SelectedProfile.Type == EPresenceType.unWelvonia)
            {

                if (SimpleIoc.Default.IsRegistered<IAkioUnified>())
                {
                    Task.Factory.StartNew(() =>
                    {
                        IAkioUnified welvoniaUnified = SimpleIoc.Default.GetInstance<IAkioUnified>(); 
                        if (welvoniaUnified != null)
                        {
                            // A single call performs at most one step: it initialises an
                            // uninitialised service with the current user and the web services, or
                            // registers an initialised one that is not yet registered.
                            if (!welvoniaUnified.IsInit())
                            {
                                welvoniaUnified.Init(ViewModelLocator.Instance.Main.MyUser, CWebServicesManager.Instance);
                            }else
                            if (!welvoniaUnified.IsRegister())
                            {
                                welvoniaUnified.Register();
                            }
                        }


                    });

                }
                else
                {
                    // Set only for the unWelvonia profile without a registered service. Any other
                    // profile returns with no error.
                    result.ErrorMessage = "Not_Using_WelvoniaUnified";
                }
            }

            CLogger.Info(result.ErrorMessage ?? "Init WelvoniaUnified OK");
            return result;
        }

        public static CResult UnInit()
        {
            CResult result = new CResult { ErrorMessage = null };

            // ErrorMessage is still null here, so the success text is always logged, and it is
            // logged before UnInit runs.
            CLogger.Info(result.ErrorMessage ?? "UnInit WelvoniaUnified OK");
            // Like Init, the service is only asked for when it is registered.
            IAkioUnified welvoniaUnified = GetWelvoniaUnifiedInstance();
            if (welvoniaUnified != null)
            {
                welvoniaUnified.UnInit();
            }

            return result;
        }
    }
}

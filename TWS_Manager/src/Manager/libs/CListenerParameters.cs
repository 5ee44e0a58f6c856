/*
 * Keeps at most one static listener that watches PropertyChanged on a CParameters object. For each
 * change, the listener finds the CMiniParameter behind the changed property, starts a background
 * save of it to the server, and broadcasts it on PREFERENCECHANGED. Init replaces any previous
 * listener, and Reset unsubscribes it first, so two listeners never stay attached. Server saves
 * are serialized by a static semaphore, while the broadcast goes out immediately without waiting
 * for the save.
 */
using GalaSoft.MvvmLight;
using Sharpnado.Tasks;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Messenger;

namespace TWS_Manager.Manager.libs
{
    public class CListenerParameters
    {
        private static CListenerParameters _instance;
        private CUser _user;
        private CParameters _parameters;
        /// <summary>
        /// The semaphore has a count of 1 and is static, so only one server save runs at a time
        /// across all listeners.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        private CListenerParameters()
        {
        }

        public static void Init(CParameters parameters, CUser user)
        {
            // The old instance is unsubscribed before the new one is created, so a parameter
            // change is never handled twice.
            CListenerParameters.Reset();
            _instance = new CListenerParameters()
            {
                _user = user
            };
            _instance.initListenParameter(parameters);
        }

        public static void Reset()
        {
            if (_instance != null)
            {
                _instance.reset();
            }
            _instance = null;
        }

        private void reset()
        {
            if (_parameters != null)
            {
                _parameters.PropertyChanged -= _parameters_PropertyChanged;
            }
        }

        private void initListenParameter(CParameters parameters)
        {
            try
            {
                _parameters = parameters;
                _parameters.PropertyChanged += _parameters_PropertyChanged;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Changes are ignored while the user has no Parameters. A name that matches a direct
        /// property is expected to hold an object with a MiniParameter property. Any other name is
        /// looked up in the two queue collections.
        /// </summary>
        private void _parameters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_user?.Parameters != null)
            {
                PropertyInfo propInfo = ((CParameters)sender).GetType().GetProperty(e.PropertyName);
                if (propInfo != null)
                {
                    object parameterValue = propInfo.GetValue((CParameters)sender);
                    DorsaLix.CMiniParameter miniParam = (DorsaLix.CMiniParameter)parameterValue.GetType().GetProperty("MiniParameter").GetValue(parameterValue);
                    syncParameterToServer(miniParam);
                    sendMessage(miniParam);
                }
                else
                {
                    // Only one of these two calls can act, because each one checks whether the
                    // changed name starts with its own prefix.
                    propertyChangedForSpecialParameter(e.PropertyName, "QueueForwardNumbers");
                    propertyChangedForSpecialParameter(e.PropertyName, "QueueOptions");
                }
            }
        }

        /// <summary>
        /// Example: a change named "QueueOptionsX" starts with "QueueOptions", so the item whose
        /// MiniParameter.Name is "QueueOptionsX" is taken from the QueueOptions collection and
        /// synced.
        /// </summary>
        private void propertyChangedForSpecialParameter(string propertyName, string propertyPrefix)
        {
            if (propertyName.StartsWith(propertyPrefix))
            {
                PropertyInfo propInfo = _parameters.GetType().GetProperty(propertyPrefix);
                if (propInfo != null)
                {
                    object parameterValue = propInfo.GetValue(_parameters);
                    var items = parameterValue as ItemsChangeObservableCollection<CMiniParameterExt<string>>;
                    if (items != null)
                    {
                        CMiniParameterExt<string> sp = items.FirstOrDefault(u => u.MiniParameter.Name == propertyName);
                        DorsaLix.CMiniParameter miniParam = sp.MiniParameter;
                        syncParameterToServer(miniParam);
                        sendMessage(miniParam);
                    }
                }
            }
        }

        private void sendMessage(DorsaLix.CMiniParameter miniParameter)
        {
            // The parameter name is passed as the second argument, so listeners can subscribe to a
            // single preference.
            CMessengerManager.PREFERENCECHANGED.Send(miniParameter, miniParameter.Name);
        }

        private void syncParameterToServer(DorsaLix.CMiniParameter miniParameter)
        {
            // The save is fire-and-forget through TaskMonitor, and the caller goes on to broadcast
            // before the save completes.
            TaskMonitor.Create(() => syncParameterToServerAsync(miniParameter));
        }

        /// <summary>
        /// Does nothing when ParameterManager is null. A failed result is logged as a warning and
        /// an exception is logged as an error, and the finally block always releases the semaphore
        /// so later saves are not blocked.
        /// </summary>
        private async Task syncParameterToServerAsync(DorsaLix.CMiniParameter miniParameter)
        {
            await _semaphoreSlim.WaitAsync();

            try
            {
                if (CTwsManager.ParameterManager != null)
                {
                    var result = await CTwsManager.ParameterManager.SaveMiniParameter(_user.Token.Guid, miniParameter);
                    if (!result.Ok)
                    {
                        CLogger.Warn("SetMiniParameter -> Name : " + miniParameter.Name + ", Value : " + miniParameter.Value + " -> result.ErrorMessage : " + result.ErrorMessage);
                        return;
                    }
                    CLogger.Debug("SetMiniParameter -> Name : " + miniParameter.Name + ", Value : " + miniParameter.Value + " -> result.InfoMessage : " + result.InfoMessage);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }
    }
}

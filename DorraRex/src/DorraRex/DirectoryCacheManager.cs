/*
 * Maps phone numbers to CGenericUser entries through CachingInSec, with getGenericUser supplied as
 * the lookup that calls the web service toolkit using the current user's token. Cache reads and
 * adds pass 300 and run under one lock.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using ZenvoTec.Tools;
using DaldaLia;
using BrideNor;

namespace DorraRex
{
    public class DirectoryCacheManager
    {

        /// <summary>
        /// Static, so the lock is shared by all instances and serializes their cache access.
        /// </summary>
        private static readonly object __lockSyncObj = new object();

        public CGenericUser getGenericUser(String number)
        {
            CGenericUser genericUser = null;
            // Runs the async call on the thread pool and blocks with Wait until it completes.
            Task.Run(async () =>
            {
                genericUser = await CWebServicesManager.Instance.Toolkit.TWS_ResolveForCallAsync(ViewModelLocator.CurrentUser.Token.Guid, number);
            }).Wait();
            return genericUser;
        }

        public DirectoryCacheManager(SoftphoneManager _softphoneManager)
        {
        }

        public DirectoryCacheManager()
        {
        }

        public CGenericUser ResolveNumber(string number)
        {
            CGenericUser genericUser = null;
            lock (__lockSyncObj)
            {
                genericUser = CachingInSec.GetObjectFromCache(number, 300, getGenericUser);
            }
            return genericUser;
        }

        public T AddResolveNumber<T>(string number, T obj)
        {
            T resultObj;
            lock (__lockSyncObj)
            {
                resultObj = CachingInSec.AddObjectInCache(number, 300, obj);
            }
            return resultObj;
        }
    }
}

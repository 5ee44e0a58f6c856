/*
 * Wraps a phone queue with display flags and per-queue settings, each looked up by the queue's
 * Guid in the application parameters.
 */
using System.Linq;
using DorsaLix;
using ZenvoTec;

namespace DaldaLia.ViewModels.Preferences.Queues
{
    public static class CPhoneQueueExtension
    {
        public static CPhoneQueueExt ToPhoneQueueExt(this CPhoneQueue queue)
        {
            // IsDisplay is inverted, so a queue is shown when its Guid is absent from
            // DisplayCallQueues. IsExternal and IsDisplayCustomInfo are set when the Guid is
            // present in their lists.
            CPhoneQueueExt phoneQueueExt = new CPhoneQueueExt()
            {
                PhoneQueue = queue,
                IsDisplay = (ViewModelLocator.Parameters.DisplayCallQueues.TypedValue.Contains(queue.Guid) == false),
                IsExternal = (ViewModelLocator.Parameters.DisplayExternalCallQueues.TypedValue.Contains(queue.Guid) == true),
                IsDisplayCustomInfo = (ViewModelLocator.Parameters.DisplayCustomsInfosQueues.TypedValue.Contains(queue.Guid) == true),
                IsSmartAttendant = ViewModelLocator.IsSmartAttendant
            };

            // Both lookups take the first parameter whose name contains the Guid. With a null
            // collection or no match, Parameter is null and Get receives null.
            phoneQueueExt.Parameter = ViewModelLocator.Parameters.QueueForwardNumbers?.FirstOrDefault(u => u.MiniParameter.Name.Contains(queue.Guid));
            phoneQueueExt.Options = CPhoneQueueOptions.Get(ViewModelLocator.Parameters.QueueOptions?.FirstOrDefault(u => u.MiniParameter.Name.Contains(queue.Guid)));

            return phoneQueueExt;
        }
    }
}

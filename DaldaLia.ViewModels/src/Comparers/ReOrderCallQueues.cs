using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;

namespace DaldaLia.ViewModels
{
    /// <summary>
    /// Orders the phone queues as saved in the CallQueuesPosition parameter (their Guids joined
    /// by commas, see CQueueParameter.onChangePosition). Queues not in the saved order come last.
    /// </summary>
    public class ReOrderCallQueues : IComparer<CPhoneQueue>
    {
        private readonly List<string> _positions;

        public ReOrderCallQueues(string positions)
        {
            _positions = (positions ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public int Compare(CPhoneQueue x, CPhoneQueue y)
        {
            return position(x).CompareTo(position(y));
        }

        private int position(CPhoneQueue phoneQueue)
        {
            int index = phoneQueue == null ? -1 : _positions.IndexOf(phoneQueue.Guid);
            return index < 0 ? int.MaxValue : index;
        }
    }
}

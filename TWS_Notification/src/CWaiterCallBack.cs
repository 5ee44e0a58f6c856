/*
 * Groups a guid, name, phone and DispatcherTimer in one record.
 */
using System.Windows.Threading;

namespace TWS_Notification
{
    public class CWaiterCallBack
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public DispatcherTimer Timer { get; set; }

        public string Display
        {
            get
            {
                // When the name equals the phone, including both null, Display returns null.
                if (this.Name == this.Phone)
                {
                    return null;
                }
                return this.Name;
            }
        }
    }


}

/*
 * Plain settings bag for a notification to display: text, button labels and visibility, timer,
 * sound and a callback, with no change events. A new instance is GENERIC, shows the cancel button,
 * has PlaySound on and SoundLoop off, and has OpeningTime 30.
 */
using System;
using RaldaNo;
using ZenvoTec.Enums;

namespace ZenvoTec
{
    public  class CNotificationGeneric
    {
        public String Id { get; set; }

        public ENotificationType NotificationType { get; set; } = ENotificationType.GENERIC;

        public String Title { get; set; }

        public String Message { get; set; }

        public String Content { get; set; }

        /// <summary>
        /// Callback that receives an Object argument.
        /// </summary>
        public Action<Object> Action { get; set; }

        public String ValidButtonContent { get; set; }

        public String CancelButtonContent { get; set; }

        public Boolean CanManualClose { get; set; }

        public Boolean DisplayValidationButtons { get; set; }

        public Boolean DisplayCancelButton { get; set; } = true;

        public Boolean DisplayTimer { get; set; }

        public Int32 OpeningTime { get; set; } = 30;

        public Object Userdata { get; set; }

        public Boolean PlaySound { get; set; } = true;

        public String SoundToPlay { get; set; }

        public Boolean SoundLoop { get; set; } = false;
    }
}

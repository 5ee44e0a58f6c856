/*
 * Supervision toaster with an intercept control. It shows the sender's display name, or the device
 * number when no name is known, and closes itself once the intercept control finishes its action.
 * Its OpeningTime of 0 makes the base countdown start at 0, and TimeBeforeOpen is read from the
 * SupervisionPopupOpenDelay setting.
 */
using System;
using QuabeNor;
using TWS_Localizing;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Enums;
using DradeNix;

namespace TWS_Notification
{
    public partial class NotificationSupervision : NotificationControl
    {
        public override int OpeningTime => 0;

        public override int TimeBeforeOpen
        {
            get
            {
                return DaldaLia.ViewModelLocator.Parameters.SupervisionPopupOpenDelay.TypedValue;
            }
        }

        public override ENotificationType NotificationType => ENotificationType.Supervision;

        public NotificationSupervision(string id, CContactExt contact, CContactExt sender, Telvirex.TWS.GenericClass.CGenericConnectionSupervision genericSupervision) : base(id, 30)
        {
            InitializeComponent();
            Height = 80;
            Title = LangHelper.GetString("IncomingCallInterception").ToUpper();
            // The device number travels as the intercept control's CommandParameter.
            InterceptCall.CommandParameter = genericSupervision.m_deviceNumber;
            string message = null;

            // A null sender or display name falls back to the localized number text followed by
            // m_deviceNumber.
            if (sender?.DisplayName != null)
            {
                message = TWS_Localizing.Languages.Language.AttemptToCall + " " + sender?.DisplayName;
            }
            else
            {
                message = TWS_Localizing.Languages.Language.AttemptToCall + " " + TWS_Localizing.Languages.Language.TheNumber.ToLower() + " " + genericSupervision.m_deviceNumber;
            }

            txtSupMessage.Text = message;

        }

        private void InterceptCall_OnFinishActionEvent(object sender, EventArgs e)
        {
            Close();
        }
    }
}

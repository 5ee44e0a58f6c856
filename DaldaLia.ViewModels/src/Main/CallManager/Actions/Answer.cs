/*
 * Answers a call over whichever channel GetCallActionType picks: the CTI web service, the
 * softphone or the unified client. The one-argument overload supplies the user's current device
 * number and forwards to the two-argument one. That overload logs and swallows every exception, so
 * callers never see a failure.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class Answer : CActionCall
    {
        public Answer(string value) : base(value)
        {
        }

        /// <summary>
        /// The number comes from CurrentNumber: the monitored device if there is one, otherwise the
        /// user's first device.
        /// </summary>
        public override async Task GoAsync(CGenericConnection genericConnection)
        {
            await GoAsync(genericConnection, CurrentNumber);
        }

        public override async Task GoAsync(CGenericConnection genericConnection, string number)
        {
            try
            {
                CLogger.Info("***ANSWER**************************");
                if (genericConnection == null)
                {
                    // Thrown only to reach the catch below, so a null connection ends in a log
                    // entry and the caller sees no error.
                    throw new Exception(nameof(CGenericConnection) + " must be not null");
                }
                CLogger.Info($"{nameof(Answer)} {GetCallActionType()} : {TokenGuid}, {genericConnection?.m_connectionId}, {number}");

                // The number is used only on the CTI path; GSM, the enum's zero value and any
                // other type fall to default and answer nothing.
                switch (GetCallActionType())
                {
                    case ECallActionType.CTI:
                        {
                            await CWebServicesManager.Instance.Toolkit.TWS_AnswerCallAsync(TokenGuid, genericConnection.m_connectionId, number);
                            break;
                        }
                    case ECallActionType.SOFTPHONE:
                        {
                            GetSoftphone().AnswerCall(genericConnection.m_connectionId, false);
                            break;
                        }
                    case ECallActionType.ACTION:
                        {
                            GetAkioUnified().AnswerCall(genericConnection.m_connectionId);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                CLogger.Info("***END****************************");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}

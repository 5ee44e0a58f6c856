/*
 * Defines a string-keyed set of call actions, with one shared static instance per action, and
 * routes each request to the right one. Callers pass an EActionCall to a static Run overload.
 * getCallAction then uses reflection to find the static field named after that enum member, and
 * Run starts the matching GoAsync overload on it without awaiting it. Each action subclass
 * overrides only the overloads it supports and asks GetCallActionType which channel to use, based
 * on the running application, the selected presence profile and user settings. Equality, hashing,
 * string conversion and Parse all work on the name stored in _value.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using RaldaNo;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using DaldaLia.ViewModels.Main.CallManager.Actions;
using BrideNor;
namespace DaldaLia.ViewModels.Main.CallManager
{
    internal class CActionCall : ViewModelBase, ICallAction
    {
        /// <summary>
        /// Action name, set from nameof in each static field; Equals, GetHashCode, ToString, the
        /// string conversion and Parse all key on it.
        /// </summary>
        protected string _value;
        /// <summary>
        /// An action must be yielded here for Parse to find it; for example Parse("Reject") returns
        /// null because Reject is not in this list. The sequence is rebuilt on each enumeration
        /// from the static fields.
        /// </summary>
        private static IEnumerable<CActionCall> AllActions
        {
            get
            {
                yield return Release;
                yield return Answer;
                yield return AnswerWithVideo;
                yield return Hold;
                yield return UnHold;
                yield return Recover;
                yield return Transfer;
                yield return Swaphold;
                yield return Conference;
                yield return DropConference;
                yield return HoldConference;
                yield return UnholdConference;
                yield return Callback;
                yield return SingleStepTransfer;
                yield return DivertCall;
                yield return MakeCall;
                yield return IgnoreCall;
                yield return DivertCallFromQueue;
                yield return AddToConference;
                yield return Mute;
                yield return Unmute;
                yield return HandsFree;
                yield return MuteConference;
                yield return UnmuteConference;
                yield return MultiTransfer;
                yield return WrapUp;
            }
        }

        /// <summary>
        /// Read from the main view model on every access; the CTI answer request sends it to the
        /// web service.
        /// </summary>
        public string TokenGuid => ViewModelLocator.Instance.Main.MyUser.Token.Guid;

        /// <summary>
        /// Prefers the monitored device's number; with no monitored device it falls back to the
        /// first device of the user account, e.g. Devices[0].Number "100" gives "100".
        /// </summary>
        public string CurrentNumber => ViewModelLocator.Instance.Main.MyUser.MonitoredDevice == null
            ? ViewModelLocator.Instance.Main.MyUser.User.Devices[0].Number
            : ViewModelLocator.Instance.Main.MyUser.MonitoredDevice.Number;

        public bool IsVoip => ViewModelLocator.Instance.Main.MyUser.IsUsingSoftphone;

        /// <summary>
        /// True unless the contact's first device is flagged as a non-supervised softphone;
        /// GetCallActionType needs it to be true before it can choose CTI for a VoIP user.
        /// </summary>
        public bool IsSupervised => !((CContactBase)ViewModelLocator.Instance.Main.MyUser.Contact).Contact.Devices[0].IsSoftphoneNotSupervised;

        /// <summary>
        /// Action types that may go over CTI instead of the softphone for a supervised user;
        /// GetCallActionType checks the runtime type of its argument against this list.
        /// </summary>
        private Type[] callActionsForSupervised = {
            typeof(DivertCall)
        };

        public CActionCall(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Compares by name with an ordinal, case-sensitive string comparison. An action therefore
        /// equals any instance with the same name and the plain string of that name, e.g.
        /// Answer.Equals("Answer") is true and Answer.Equals("answer") is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CActionCall @class)
            {
                return _value.Equals(@class._value);
            }
            else if (obj is string @string)
            {
                return _value.Equals(@string);
            }
            throw new ArgumentException("obj is neither a Group nor a String");
        }

        /// <summary>
        /// Hashes the name, which matches Equals, so equal actions land in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Lets an action be used wherever a string is expected, yielding its name.
        /// </summary>
        public static implicit operator string(CActionCall group)
        {
            return group._value;
        }

        /// <summary>
        /// Matches input ordinally against each listed action's name and returns the first match or
        /// null, e.g. "Hold" gives the Hold instance and "hold" gives null.
        /// </summary>
        public static CActionCall Parse(string input)
        {
            return AllActions.Where(u => u._value == input).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as Parse, so the cast yields null for an unknown name rather than throwing.
        /// </summary>
        public static explicit operator CActionCall(string other)
        {
            return Parse(other);
        }

        public override string ToString()
        {
            return _value;
        }

        /// <summary>
        /// Picks the GoAsync overload from which parameter fields are set, in this order: a
        /// connection without a number, a number without a connection, a queue connection, and
        /// otherwise connection plus number. With an empty number and a null connection, the last
        /// branch runs with a null connection. Being async void, it can return before the action
        /// finishes, and errors are logged here.
        /// </summary>
        [Obsolete]
        public static async void Run(CActionCallParameter parameter)
        {
            try
            {
                if (parameter != null)
                {
                    if (String.IsNullOrEmpty(parameter.Number) && parameter.GenericConnection != null)
                    {
                        await getCallAction(parameter.ActionCall)?.GoAsync((CGenericConnection)parameter.GenericConnection);
                    }
                    else if (!String.IsNullOrEmpty(parameter.Number) && parameter.GenericConnection == null)
                    {
                        await getCallAction(parameter.ActionCall)?.GoAsync(parameter.Number);
                    }
                    else if (parameter.GenericConnection is CGenericQueueConnection)
                    {
                        await getCallAction(parameter.ActionCall)?.GoAsync(parameter.GenericConnection as CGenericQueueConnection, parameter.Number);
                    }
                    else
                    {
                        await getCallAction(parameter.ActionCall)?.GoAsync((CGenericConnection)parameter.GenericConnection, parameter.Number);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return;
        }

        /// <summary>
        /// Starts the action's GoAsync(string) through TaskMonitor without awaiting it, so the
        /// caller does not observe its completion.
        /// </summary>
        public static void Run(EActionCall actionCall, string id)
        {
            TaskMonitor.Create(() => getCallAction(actionCall).GoAsync(id));
        }

        /// <summary>
        /// Runs only the GoAsync(CGenericConnection) overload of the selected action; an action
        /// that does not override it throws NotImplementedException.
        /// </summary>
        public static void Run(EActionCall actionCall, CGenericConnection genericConnection)
        {
            try
            {
                TaskMonitor.Create(() => getCallAction(actionCall)?.GoAsync(genericConnection));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The destination number becomes the string argument of GoAsync(connection, string);
        /// Answer, for instance, passes it to the CTI answer request.
        /// </summary>
        public static void Run(EActionCall actionCall, CGenericConnection genericConnection, string destinationNumber)
        {
            try
            {
                TaskMonitor.Create(() => getCallAction(actionCall)?.GoAsync(genericConnection, destinationNumber));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Maps the enum to an action by reflection: the enum member's name must equal a public
        /// static field of CActionCall, e.g. EActionCall.Hold reads the Hold field. A name with no
        /// such field throws, so renaming either side breaks the link.
        /// </summary>
        private static ICallAction getCallAction(EActionCall actionName)
        {
            FieldInfo fieldInfo = typeof(CActionCall).GetField(actionName.ToString());
            if (fieldInfo != null)
            {
                return (ICallAction)fieldInfo.GetValue(null);
            }
            throw new Exception("CallAction FieldInfo is null");
        }

        /// <summary>
        /// Resolves the softphone from the SimpleIoc container on each call and throws if it was
        /// never registered; the shown handlers catch and log that.
        /// </summary>
        protected ISoftphone GetSoftphone()
        {
            if (SimpleIoc.Default.IsRegistered<ISoftphone>())
            {
                return SimpleIoc.Default.GetInstance<ISoftphone>();
            }
            throw new Exception("ISoftphone not register. Please add SimpleIoc.Default.Register<ISoftphone, SoftphoneManager>(); in launcher program");
        }

        /// <summary>
        /// Same as GetSoftphone, for the unified client used on the ACTION path.
        /// </summary>
        protected IAkioUnified GetAkioUnified()
        {
            if (SimpleIoc.Default.IsRegistered<IAkioUnified>())
            {
                return SimpleIoc.Default.GetInstance<IAkioUnified>();
            }
            throw new Exception("IAkioUnified not register. Please add SimpleIoc.Default.Register<IAkioUnified, SoftphoneManager>(); in launcher program");
        }

        /// <summary>
        /// Chooses the channel. A NomadicWorking profile always yields ACTION. On the desktop
        /// applications a VoIP user gets SOFTPHONE, or CTI when the user is supervised, the
        /// CanUseSupervisedSoftphone parameter is set and actionCall is a listed type. On
        /// AGENABUREAU it is SOFTPHONE when the remembered call way, VoIP and a registered
        /// softphone all hold; otherwise GSM or CTI, depending on PreferGSM.
        /// </summary>
        protected ECallActionType GetCallActionType(CActionCall actionCall = null)
        {
            try
            {
                EApplication application = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetApplication();
                // Returned unchanged when no branch below assigns a value, for example a desktop
                // user who is not on VoIP or any other application.
                ECallActionType callType = 0;
                if (ViewModelLocator.Instance.Main.MyUser.SelectedProfile.Type == EPresenceType.NomadicWorking)
                {
                    callType = ECallActionType.ACTION;
                    return callType;
                }
                if (application == EApplication.AGENADESKTOP || application == EApplication.AGENADESKTOPEMBEDDED)
                {
                    if (IsVoip)
                    {
                        if (ViewModelLocator.Instance.Main.MyUser.SelectedProfile.Type == EPresenceType.NomadicWorking)
                        {
                            callType = ECallActionType.ACTION;
                        }
                        else
                        {
                            // With the default null argument, as Answer and AddToConference pass
                            // it, this test fails and SOFTPHONE is chosen.
                            if (IsSupervised && ZenvoTec.CParameters.Instance.CanUseSupervisedSoftphone.TypedValue && actionCall != null && callActionsForSupervised.Contains(actionCall.GetType()))
                            {
                                callType = ECallActionType.CTI;
                            }
                            else
                            {
                                callType = ECallActionType.SOFTPHONE;
                            }

                        }
                    }
                }
                else
                {
                    if (application == EApplication.AGENABUREAU)
                    {
                        // IsRegister is queried only after the first two conditions pass; if the
                        // softphone is missing from the container, GetSoftphone throws and the
                        // catch below leads to GSM.
                        if (ViewModelLocator.UserLocalSettings.RememberCallWay == true && IsVoip && GetSoftphone().IsRegister())
                        {
                            callType = ECallActionType.SOFTPHONE;
                        }
                        else
                        {
                            if (ViewModelLocator.UserLocalSettings.PreferGSM)
                            {
                                callType = ECallActionType.GSM;
                            }
                            else
                            {
                                callType = ECallActionType.CTI;
                            }
                        }
                    }
                }
                return callType;   
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            // Fallback after a logged exception, e.g. a dispatcher helper that is not registered
            // or a null user profile.
            return ECallActionType.GSM;
        }

        /// <summary>
        /// One shared instance per action, named after its own field; getCallAction relies on the
        /// field name matching the EActionCall member.
        /// </summary>
        public static readonly Release Release = new Release(nameof(Release));

        public static readonly Reject Reject = new Reject(nameof(Reject));

        public static readonly Answer Answer = new Answer(nameof(Answer));

        public static readonly AnswerWithVideo AnswerWithVideo = new AnswerWithVideo(nameof(AnswerWithVideo));

        public static readonly Hold Hold = new Hold(nameof(Hold));

        public static readonly UnHold UnHold = new UnHold(nameof(UnHold));

        public static readonly Recover Recover = new Recover(nameof(Recover));

        public static readonly Transfer Transfer = new Transfer(nameof(Transfer));

        public static readonly Swaphold Swaphold = new Swaphold(nameof(Swaphold));

        public static readonly Conference Conference = new Conference(nameof(Conference));

        public static readonly DropConference DropConference = new DropConference(nameof(DropConference));

        public static readonly HoldConference HoldConference = new HoldConference(nameof(HoldConference));

        public static readonly UnholdConference UnholdConference = new UnholdConference(nameof(UnholdConference));

        public static readonly Callback Callback = new Callback(nameof(Callback));

        public static readonly SingleStepTransfer SingleStepTransfer = new SingleStepTransfer(nameof(SingleStepTransfer));

        public static readonly DivertCall DivertCall = new DivertCall(nameof(DivertCall));

        public static readonly MakeCall MakeCall = new MakeCall(nameof(MakeCall));

        public static readonly InterceptCall InterceptCall = new InterceptCall(nameof(InterceptCall));

        public static readonly IgnoreCall IgnoreCall = new IgnoreCall(nameof(IgnoreCall));

        public static readonly DivertCallFromQueue DivertCallFromQueue = new DivertCallFromQueue(nameof(DivertCallFromQueue));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Mute Mute = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Mute(nameof(Mute));

        public static readonly MuteConference MuteConference = new MuteConference(nameof(MuteConference));

        public static readonly Unmute Unmute = new Unmute(nameof(Unmute));

        public static readonly UnmuteConference UnmuteConference = new UnmuteConference(nameof(UnmuteConference));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Speaker Speaker = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Speaker(nameof(Speaker));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Bluetooth Bluetooth = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Bluetooth(nameof(Bluetooth));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.WiredHeadset WiredHeadset = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.WiredHeadset(nameof(WiredHeadset));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Smartphone Smartphone = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.Smartphone(nameof(Smartphone));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.SendDtmf SendDtmf = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.SendDtmf(nameof(SendDtmf));

        public static readonly AddToConference AddToConference = new AddToConference(nameof(AddToConference));

        public static readonly DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.HandsFree HandsFree = new DaldaLia_Mobile.ViewModels.Main.CallManager.Actions.HandsFree(nameof(HandsFree));

        public static readonly MultiTransfer MultiTransfer = new MultiTransfer(nameof(MultiTransfer));

        public static readonly WrapUp WrapUp = new WrapUp(nameof(WrapUp));

        /// <summary>
        /// Each base overload throws NotImplementedException, so an action supports only the
        /// overloads it overrides, e.g. AddToConference handles only Go and GoAsync with a
        /// connection.
        /// </summary>
        public virtual void Go() { throw new NotImplementedException(); }

        public virtual Task GoAsync() { throw new NotImplementedException(); }

        public virtual void Go(string value) { throw new NotImplementedException(); }

        public virtual Task GoAsync(string value) { throw new NotImplementedException(); }

        public virtual void Go(CGenericConnection genericConnection) { throw new NotImplementedException(); }

        public virtual Task GoAsync(CGenericConnection genericConnection) { throw new NotImplementedException(); }

        public virtual void Go(CGenericConnection genericConnection, string value) { throw new NotImplementedException(); }

        public virtual Task GoAsync(CGenericConnection genericConnection, string value) { throw new NotImplementedException(); }

        public virtual Task GoAsync(CGenericQueueConnection genericQueueConnection, string value) { throw new NotImplementedException(); }

        public virtual void Go(CGenericQueueConnection genericQueueConnection, int code) { throw new NotImplementedException(); }

        public virtual Task GoAsync(CGenericQueueConnection genericQueueConnection, int code) { throw new NotImplementedException(); }

        public virtual Task GoAsync(CGenericConnection sourceConnection, CGenericConnection destinationConnection) { throw new NotImplementedException(); }

        public virtual Task GoAsync(string ConnectionId, string deviceFrom, string phoneTo) { throw new NotImplementedException(); }

        public virtual Task GoAsync(string number, CContactExt contact) { throw new NotImplementedException(); }

        public virtual Task GoAsync(CGenericConnection genericConnection, bool muteIncomingAudio, bool muteOutgoingAudio, bool muteIncomingVideo, bool muteOutgoingVideo) { throw new NotImplementedException(); }

        public virtual void Go(bool status) { throw new NotImplementedException(); }

        public virtual Task GoAsync(bool status) { throw new NotImplementedException(); }
    }
}

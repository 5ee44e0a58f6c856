/*
 * Headset contract. Init reports success, and two flags record which of two headset kinds is
 * present. The On hooks relay mute changes and each call stage, keyed by an integer call id.
 */
namespace ZenvoTec.Interfaces
{
    public interface IHeadsetManager
    {
        bool jabraPresent { get; set; }

        bool plantronicPresent { get; set; }

        bool Init();

        void OnMuteCall();

        void OnUnmuteCall();

        void SetActiveDevice(string Name);

        void OnIcommingCall(int callid);

        void OnOutgoingCall(int callid);

        void OnAnswerCall(int callid);

        void OnHoldCall(int callid);

        void OnResumeCall(int callid);

        void OnTerminateCall(int callid);
    }
}

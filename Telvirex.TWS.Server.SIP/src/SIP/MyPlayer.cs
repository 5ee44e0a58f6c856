/*
 * Plays audio for a MyCall through pjsip and notifies that call when playback reaches end of file.
 */
namespace Telvirex.TWS.Server.SIP
{
    public class MyPlayer : pjsip.AudioMediaPlayer
    {
        MyCall call;
        public bool isActive;
        public string FileName ;

        public MyPlayer(MyCall call, string fileName) : base()
        {
            this.call = call;
            this.FileName = fileName;
            
        }
        public override void onEof2()
        {
            // We're done playing.
            base.onEof2();

           // Passes end of playback to the call after the base handler runs.
           call.OnPlayEofEvent();
        }
    }
}

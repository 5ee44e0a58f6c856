/*
 * Wraps a pjsip audio recorder with its owning call, file name and an active flag, and adds no
 * behaviour.
 */
namespace Telvirex.TWS.Server.SIP
{
    public class MyRecorder : pjsip.AudioMediaRecorder
    {
        MyCall call;
        public bool isActive;
        public string FileName;
        
        public MyRecorder(MyCall call, string fileName) : base() 
        {
            this.call = call;
            this.FileName = fileName;
        }
    }
}

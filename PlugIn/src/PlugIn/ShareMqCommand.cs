/*
 * Declares the desktop, application and video sharing commands as data contracts in the
 * ShareDesktop module. Each class only sets Module and Command in its constructor and exposes
 * public fields for addresses, ports, window names, screen size and identifiers. Start commands
 * carry the endpoint details, while the matching stop commands carry at most the identifiers, such
 * as ClientId or ConferenceId, that the start command also sent. The router group at the end
 * covers receiving and forwarding per conference and client.
 */
using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Every class here uses the contract name ModuleCommand, so the serialized contract name is
    /// ModuleCommand for each subclass rather than the class name.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingSender : ModuleCommand
    {
        /// <summary>
        /// Order values start at 4; DataContractSerializer writes all inherited members first, then
        /// these subclass members in ascending Order.
        /// </summary>
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string LocalAddr;
        [DataMember(Order = 6)]
        public int LocalPort;
        [DataMember(Order = 5)]
        public string SendToAddr;
        [DataMember(Order = 6)]
        public int SendToPort;

        /// <summary>
        /// Screen dimensions are strings, not integers, so they are serialized as text.
        /// </summary>
        [DataMember(Order = 7)]
        public string ScreenWidth;

        [DataMember(Order = 8)]
        public string ScreenHeight;

        /// <summary>
        /// Like every constructor in this file, it only assigns the two routing strings; the other
        /// fields keep type defaults, so strings stay null and ports stay 0 until the caller sets
        /// them.
        /// </summary>
        public StartAppSharingSender()
        {
            this.Module = "ShareDesktop";
            this.Command = "StartAppSharingSender";
        }
    }


    /// <summary>
    /// Carries no fields of its own; only the inherited Module and Command identify it.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingSender : ModuleCommand
    {
        public StopAppSharingSender()
        {
            this.Module = "ShareDesktop";
            this.Command = "StopAppSharingSender";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingReceiver : ModuleCommand
    {
        /// <summary>
        /// Counterpart of StartAppSharingSender, with SenderAddr and SenderPort in place of
        /// SendToAddr and SendToPort.
        /// </summary>
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string LocalAddr;
        [DataMember(Order = 6)]
        public int LocalPort;
        [DataMember(Order = 7)]
        public string SenderAddr;
        [DataMember(Order = 8)]
        public int SenderPort;
        
        [DataMember(Order = 9)]
        public string ScreenWidth;

        [DataMember(Order = 10)]
        public string ScreenHeight;

        public StartAppSharingReceiver()
        {
            this.Module = "ShareDesktop";
            this.Command = "StartAppSharingReceiver";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingReceiver : ModuleCommand
    {
        public StopAppSharingReceiver()
        {
            this.Module = "ShareDesktop";
            this.Command = "StopAppSharingReceiver";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StartVideoSharingSender : ModuleCommand
    {
        /// <summary>
        /// Same field set and Order values as StartAppSharingSender; only the Command string
        /// differs.
        /// </summary>
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string LocalAddr;
        [DataMember(Order = 6)]
        public int LocalPort;
        [DataMember(Order = 5)]
        public string SendToAddr;
        [DataMember(Order = 6)]
        public int SendToPort;

        [DataMember(Order = 7)]
        public string ScreenWidth;

        [DataMember(Order = 8)]
        public string ScreenHeight;

        public StartVideoSharingSender()
        {
            this.Module = "ShareDesktop";
            this.Command = "StartVideoSharingSender";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopVideoSharingSender : ModuleCommand
    {
        public StopVideoSharingSender()
        {
            this.Module = "ShareDesktop";
            this.Command = "StopVideoSharingSender";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StartVideoSharingReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string WindowName;

        /// <summary>
        /// ClientId is the one field this receiver adds over StartAppSharingReceiver, and
        /// StopVideoSharingReceiver sends the same field, unlike StopAppSharingReceiver.
        /// </summary>
        [DataMember(Order = 5)]
        public string ClientId;

        [DataMember(Order = 6)]
        public string LocalAddr;
        [DataMember(Order = 7)]
        public int LocalPort;
        [DataMember(Order = 8)]
        public string SenderAddr;
        [DataMember(Order = 9)]
        public int SenderPort;

        [DataMember(Order = 10)]
        public string ScreenWidth;

        [DataMember(Order = 11)]
        public string ScreenHeight;

        public StartVideoSharingReceiver()
        {
            this.Module = "ShareDesktop";
            this.Command = "StartVideoSharingReceiver";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopVideoSharingReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ClientId;
        public StopVideoSharingReceiver()
        {
            this.Module = "ShareDesktop";
            this.Command = "StopVideoSharingReceiver";
        }
    }

    /// <summary>
    /// The two key frame commands carry no parameters and differ only in their Command string.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SharingSenderRequestKeyFrame : ModuleCommand
    {
        public SharingSenderRequestKeyFrame()
        {
            this.Module = "ShareDesktop";
            this.Command = "SharingSenderRequestKeyFrame";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class VideoSenderRequestKeyFrame : ModuleCommand
    {
        public VideoSenderRequestKeyFrame()
        {
            this.Module = "ShareDesktop";
            this.Command = "VideoSenderRequestKeyFrame";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class VideoSenderSetBW : ModuleCommand
    {
        /// <summary>
        /// BW travels as a string and isSV is a separate flag; the class itself validates neither.
        /// </summary>
        [DataMember(Order = 4)]
        public string BW;
        [DataMember(Order = 5)]
        public Boolean isSV;

        public VideoSenderSetBW()
        {
            this.Module = "ShareDesktop";
            this.Command = "VideoSenderSetBW";
        }
    }

    /// <summary>
    /// Router
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingRouterReceiver : ModuleCommand
    {
        /// <summary>
        /// ConferenceId is the only identifier this start command carries.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConferenceId;

        [DataMember(Order = 5)]
        public string SenderAddr;

        [DataMember(Order = 6)]
        public int SenderPort;
        [DataMember(Order = 6)]
        public int LocalPort;

        public StartAppSharingRouterReceiver()
        {
            this.Module = "ShareDesktop";
            this.Command = "StartAppSharingRouterReceiver";
        }
    }

    /// <summary>
    /// Stops by ConferenceId alone, so no address or port is sent again.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingRouterReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConferenceId;
        public StopAppSharingRouterReceiver()
        {
            this.Module = "ShareDesktop";
            this.Command = "StopAppSharingRouterReceiver";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingRouterForwarder : ModuleCommand
    {
        /// <summary>
        /// Carries both ConferenceId and ClientId; StopAppSharingRouterForwarder sends the same
        /// pair without any endpoint details.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConferenceId;

        [DataMember(Order = 5)]
        public string ClientId;

        [DataMember(Order = 6)]
        public string LocalAddr;

        [DataMember(Order = 7)]
        public int LocalPort;

        [DataMember(Order = 8)]
        public string ForwardToAddr;

        [DataMember(Order = 9)]
        public int ForwardToPort;

        public StartAppSharingRouterForwarder()
        {
            this.Module = "ShareDesktop";
            this.Command = "StartAppSharingRouterForwarder";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingRouterForwarder : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConferenceId;

        [DataMember(Order = 5)]
        public string ClientId;

        public StopAppSharingRouterForwarder()
        {
            this.Module = "ShareDesktop";
            this.Command = "StopAppSharingRouterForwarder";
        }
    }
}

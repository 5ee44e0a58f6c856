/*
 * Describes an RTP voice order: start or stop command, remote network and TSAP ids, codec type and
 * subtype, frame length and payload type. The values come either from the constructor or from
 * integer codes passed to setFromVTIVoiceOrder.
 */
using System;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericRTPEvent
	{
		public CGenericRTPEvent()
		{
		}

		public CGenericRTPEvent(EVOCommand _voCommand, string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId, ERTCPCodecType _distantcodecType, ERTCPCodecSubType _distantcodecSubType, int _distantframesLength)
		{
			this.voCommand = _voCommand;
			this.distantNetwork = _distantNetwork;
			this.distantRTPTsapId = _distantRTPTsapId;
			this.distantRTCPTsapId = _distantRTCPTsapId;
			this.distantcodecType = _distantcodecType;
			this.distantcodecSubType = _distantcodecSubType;
			this.distantframesLength = _distantframesLength;
		}

		/// <summary>
		/// A command code of 0 means start, and any other value means stop.
		/// </summary>
		public void setFromVTIVoiceOrder(int _voCommand, string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId, int _distantcodecType, int _distantcodecSubType, int _distantframesNumber, int _payLoadType)
		{
			if (_voCommand == 0)
			{
				this.voCommand = EVOCommand.voStart;
			}
			else
			{
				this.voCommand = EVOCommand.voStop;
			}
			this.distantNetwork = _distantNetwork;
			this.distantRTPTsapId = _distantRTPTsapId;
			this.distantRTCPTsapId = _distantRTCPTsapId;
			this.rtpPayloadType = _payLoadType;
			switch (_distantcodecType)
			{
			case 0:
				this.distantcodecType = ERTCPCodecType.AUDIO;
				// For audio, subtype 18 maps to G711a and 17 to G711m; any other value maps to
				// unknown. The frame length is the frame count unchanged.
				if (_distantcodecSubType == 18)
				{
					this.distantcodecSubType = ERTCPCodecSubType.G711a;
				}
				else if (_distantcodecSubType == 17)
				{
					this.distantcodecSubType = ERTCPCodecSubType.G711m;
				}
				else
				{
					this.distantcodecSubType = ERTCPCodecSubType.unknown;
				}
				this.distantframesLength = _distantframesNumber;
				return;
			case 1:
				this.distantcodecType = ERTCPCodecType.VIDEO;
				this.distantcodecSubType = ERTCPCodecSubType.unknown;
				// For video, the frame count is multiplied by 30, so 2 frames give 60, and the
				// subtype is reset to unknown.
				this.distantframesLength = _distantframesNumber * 30;
				return;
			case 2:
				this.distantcodecType = ERTCPCodecType.DATA;
				// For data, the frame count is multiplied by 10 and the subtype is left as it was.
				this.distantframesLength = _distantframesNumber * 10;
				return;
			default:
				// Any other codec type leaves the codec type, subtype and frame length at their
				// previous values.
				return;
			}
		}

		/// <summary>
		/// Prints the RTP TSAP only; the RTCP TSAP and the payload type are not shown.
		/// </summary>
		public override string ToString()
		{
			return string.Format("<VO-COMMAND> <{0}><DISTANT-NETWORK> <{1}><DISTANT-TSAP> <{2}><CODEC-TYPE> <{3}><CODEC-SUB-TYPE> <{4}><FRAMES-LENGTH> <{5}>", new object[]
			{
				this.voCommand.ToString(),
				this.distantNetwork,
				this.distantRTPTsapId,
				this.distantcodecType.ToString(),
				this.distantcodecSubType.ToString(),
				this.distantframesLength
			});
		}

		public EVOCommand voCommand;

		public string distantNetwork;

		public int distantRTPTsapId;

		public int distantRTCPTsapId;

		public ERTCPCodecType distantcodecType;

		public ERTCPCodecSubType distantcodecSubType;

		public int distantframesLength;

		public int rtpPayloadType;
	}
}

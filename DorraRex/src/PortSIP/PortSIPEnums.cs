/*
 * Defines the integer enumerations used with the PortSIP SDK, covering transport, SRTP, recording,
 * media direction, DTMF, logging, session refresh, recording file format, and audio and video
 * codecs. Every member has an explicit value, so conversions to and from int do not depend on
 * declaration order.
 */
namespace PortSIP
{
	public enum TRANSPORT_TYPE
	{
		TRANSPORT_UDP = 0,
		TRANSPORT_TLS = 1,
		TRANSPORT_TCP = 2,
		TRANSPORT_PERS = 3
	}



	public enum SRTP_POLICY
	{
		SRTP_POLICY_NONE = 0,
		SRTP_POLICY_FORCE = 1,
		SRTP_POLICY_PREFER = 2
	}

	public enum RECORD_MODE
	{
		RECORD_NONE = 0,
		RECORD_RECV = 1,
		RECORD_SEND = 2,
		RECORD_BOTH = 3
	}

    /// <summary>
    /// SoftphoneSipEvents casts the SDK's raw direction int to this type. 0 through 4 map to named
    /// members; other values stay unnamed.
    /// </summary>
    public enum DIRECTION_MODE
	{
        DIRECTION_NONE = 0,
        DIRECTION_SEND_RECV = 1,
        DIRECTION_SEND = 2,
        DIRECTION_RECV = 3,
        DIRECTION_INACTIVE = 4,
	}

	public enum DTMF_METHOD
	{
		DTMF_RFC2833 = 0,
		DTMF_INFO = 1,
	}

	/// <summary>
	/// No member has value 0 and NONE is -1, so casting 0 yields an unnamed level.
	/// </summary>
	public enum PORTSIP_LOG_LEVEL
	{
		PORTSIP_LOG_NONE = -1,
		PORTSIP_LOG_ERROR = 1,
		PORTSIP_LOG_WARNING = 2,
		PORTSIP_LOG_INFO = 3,
		PORTSIP_LOG_DEBUG = 4,
	}

	public enum SESSION_REFRESH_MODE
	{
		SESSION_REFERESH_UAC = 0,
		SESSION_REFERESH_UAS = 1
	}

    public enum AUDIO_RECORDING_FILEFORMAT
    {
        FILEFORMAT_WAVE = 1,
        FILEFORMAT_AMR = 2
    }

	/// <summary>
	/// Declaration order differs from numeric order; for example, G729 = 18 is listed before PCMU =
	/// 0, so ordering by value does not follow this listing.
	/// </summary>
	public enum AUDIOCODEC_TYPE
	{
		AUDIOCODEC_NONE = -1,
        AUDIOCODEC_G729 = 18,
        AUDIOCODEC_PCMA = 8,
        AUDIOCODEC_PCMU = 0,
        AUDIOCODEC_GSM = 3,
        AUDIOCODEC_G722 = 9,
        AUDIOCODEC_ILBC = 97,
        AUDIOCODEC_AMR = 98,
        AUDIOCODEC_AMRWB = 99,
        AUDIOCODEC_SPEEX = 100,
        AUDIOCODEC_SPEEXWB = 102,
        AUDIOCODEC_ISACWB = 103,
        AUDIOCODEC_ISACSWB = 104,
        AUDIOCODEC_G7221 = 121,
        AUDIOCODEC_OPUS = 105,
		AUDIOCODEC_DTMF = 101
	}

	public enum VIDEOCODEC_TYPE
	{
		VIDEO_CODE_NONE = -1,
        VIDEO_CODEC_I420 = 113,
		VIDEO_CODEC_H263 = 34,
		VIDEO_CODEC_H263_1998 = 115,
		VIDEO_CODEC_H264 = 125,
        VIDEO_CODEC_VP8 = 120,
        VIDEO_CODEC_VP9 = 122,
	}
}

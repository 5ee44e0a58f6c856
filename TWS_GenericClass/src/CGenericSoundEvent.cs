/*
 * Serializable event carrying one ring tone, set by the constructor or left at its default.
 */
using System;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericSoundEvent
	{
		public CGenericSoundEvent()
		{
		}

		public CGenericSoundEvent(ERingTone _waveTone)
		{
			this.waveTone = _waveTone;
		}

		public ERingTone waveTone;
	}
}

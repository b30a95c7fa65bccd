/*
 * Turns sound muting on through SoundVolumeManager when muteState is Activate, and off for any
 * other state.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class MuteSound : Execution 
	{	
		public Enums.ActiveState muteState;
		
		public override void Execute()
		{
			if(muteState == Enums.ActiveState.Activate)
				Singleton<SoundVolumeManager>.instance.muteOn();
			else
				Singleton<SoundVolumeManager>.instance.muteOff();
		}
	}
}

/*
 * Maps two sound names onto GameMusicAudioContronler effect ids.
 */
using UnityEngine;

public class CMusicControler
{
	public static class ESoundType
	{
		public const int Get_Award = GameMusicAudioContronler.EffectSound_LotteryGet;
		public const int Menu_OpenPanel = GameMusicAudioContronler.EffectSound_ShowUI;
	}
}

/*
 * Names interface sound effects as constants that alias GameMusicAudioContronler's effect indexes;
 * ID_Sound_GoodGet and EffectSoundType.OpenReward both resolve to EffectSound_LotteryGet.
 */
using UnityEngine;

public class GameMusicControler
{
	// 界面音效，对应 GameMusicAudioContronler 的音效下标
	public const int ID_Sound_GoodGet = GameMusicAudioContronler.EffectSound_LotteryGet;
	public const int ID_Sound_Play_Shopping = GameMusicAudioContronler.EffectSound_ShowUI;
	public const int ID_Sound_TeachPageOut = GameMusicAudioContronler.EffectSound_GameUIAppear;

	public static class EffectSoundType
	{
		public const int OpenReward = GameMusicAudioContronler.EffectSound_LotteryGet;
	}
}

/*
 * Plays the background music and sound effects for a Unity scene, gated by the music and effect
 * switches in GlobalGameDate. Background music uses one AudioSource. BGMusicPlay and
 * PlayGameBgMusic loop a single clip. SetArrayBGMusicPlay plays one clip once and sets
 * loopMoreMusic, so LateUpdate starts a random clip from an id range each time the source goes
 * silent. MusicOn and curBackGroundMusicId record what the source holds, so repeated calls with
 * the same id don't restart it, and BGMusicPause clears MusicOn, which also stops the random
 * rotation. Effects go to the first idle source of a pool, while each special sound owns one
 * source chosen by index.
 */
using UnityEngine;

public class GameMusicAudioContronler : MonoBehaviour {


	/// <summary>
	/// -1 means no clip has been chosen yet, so the first BGMusicPlay(int) call always differs from
	/// it and loads a clip.
	/// </summary>
	private int curBackGroundMusicId = -1;
	/// <summary>
	/// These ids index BackGroundClip, so that Inspector array must be longer than the largest id
	/// passed in.
	/// </summary>
	public const int BgMusic_GameMap = 0;
	public const int BgMusic_GameRun =  1;
	public const int BgMusic_GameRunCrazy = 2;
	public const int BgMusic_GameJewel = 3;
	
	public const int BgMusic_GameRunMode = 4;
	
	public const int BgMusic_GameRun1 = 5;
	public const int BgMusic_GameRun2 = 6;

	public const int BgMusic_GameRun6 = 10;
	
	public AudioSource BackGroundSource;
	public AudioClip[] BackGroundClip;
	/// <summary>
	/// PlayEffectSound takes the first source here that is not playing, so the pool size caps how
	/// many effects can overlap.
	/// </summary>
	public AudioSource[] EffectSoundSource;
	public AudioClip[] EffectSoundClip;
	/// <summary>
	/// Indexed by the SpecialSound_ ids, while SpecialClip is indexed by the separate SoundId
	/// argument.
	/// </summary>
	public AudioSource[] SpecialSource;
	public AudioClip[] SpecialClip;
	public bool loopMoreMusic = false;
	public bool IsGameCG = false;
	
	/// <summary>
	/// Set only by the play methods and cleared by BGMusicPause. LateUpdate rotates tracks only
	/// while it is true.
	/// </summary>
	private bool MusicOn = false;

	// Effect------------
	public const int EffectSound_Remove = 0;
	public const int EffectSound_DieWarn = 8;
	public const int EffectSound_GameWin = 9;
	public const int EffectSound_GameFail = 10;

	public const int EffectSound_ShowTime = 11;
	public const int EffectSound_Jingli = 12;
	public const int EffectSound_ShowTimeOverNext = 13;

	public const int EffectSound_GameFailOver = 14;
	public const int EffectSound_GameSoonDie= 15;

	public const int EffectSound_StartGame123 = 16;
	public const int EffectSound_StartGameTime = 17;
	public const int EffectSound_StartGameTimeOver = 18;

	public const int EffectSound_CrazyOver = 19;
	public const int EffectSound_IceBroken = 20;

	public const int EffectSound_BlockDown = 21;
	public const int EffectSound_BlockFastDown = 22;

	public const int EffectSound_RMBDaojuUse = 23;
	public const int EffectSound_DaojuRemove_Jiguang = 24;

	public const int EffectSound_StartGame123_2 = 25;
	public const int EffectSound_StartGame123_3 = 26;

	public const int EffectSound_Combo1 = 27;
	public const int EffectSound_Combo2 = 28;

	public const int EffectSound_Combo3 = 29;
	public const int EffectSound_Combo4 = 30;
	public const int EffectSound_Combo5 = 31;
	
	public const int EffectSound_RMBDaoju1 = 32;
	public const int EffectSound_RMBDaoju2 = 33;
	public const int EffectSound_RMBDaoju3 = 34;


	public const int EffectSound_DaojuRemove_Yunshi = 35;
	public const int EffectSound_DaojuRemove_Beizeng = 36;
	public const int EffectSound_DaojuRemove_NormaltoCrazy = 37;
	public const int EffectSound_DaojuRemove_CrazytoNormal = 38;

	public const int EffectSound_GameWinStar= 39;
	public const int EffectSound_GameWinCount = 40;
	public const int EffectSound_GameGetMoney = 41;
	public const int EffectSound_GameGetStar1 = 42;
	public const int EffectSound_GameGetStar2 = 43;
	public const int EffectSound_GameGetStar3 = 44;

	public const int EffectSound_GameSelectLevelPress = 45;
	public const int EffectSound_GameSelectLevelDown = 46;
	public const int EffectSound_GameSelectLevelMove = 47;
	public const int EffectSound_GameUIAppear= 48;
	public const int EffectSound_GameRunAppearBlock= 49;
	public const int EffectSound_GameRunRatate= 50;
	public const int EffectSound_LotteryGold= 51;
	public const int EffectSound_LotteryGet= 52;
	public const int EffectSound_UnLock= 53;
	public const int EffectSound_ShowUI= 54;
	public const int EffectSound_UpLevel= 55;

	public const int EffectSound_ModeFastDown= 56;
	public const int EffectSound_ModeFastRotation= 57;
	public const int EffectSound_ModeMove= 58;

	// SpecialSound
	public const int SpecialSound_ShowTimeOver = 0;
	public const int SpecialSound_GoodRemove = 1;
	
	public const int SpecialSound_RemoveFuwen = 2;
	public const int SpecialSound_Remove = 3;

	public const int SpecialSound_LotteryMove = 11;

	public const int SpecialSound_UpLevel = 12;
	public const int SpecialSound_Remove2 = 13;
	public const int SpecialSound_Remove3 = 14;
	public const int SpecialSound_Remove4 = 15;
	

	// Use this for initialization
	void Start () {
		
		// Cutscene scenes play whatever clip the source already holds, without checking the music
		// switch or setting MusicOn.
		if(IsGameCG)
		{
			BackGroundSource.Play();
		}

		// Overrides any Inspector value, so random rotation begins only after SetArrayBGMusicPlay.
		loopMoreMusic = false;
	}
	
	public void BGMusicPlay()
	{
		if(GlobalGameDate.isMusicOn)
		{
			// Resumes the current clip. A further call while MusicOn is already true does nothing.
			if(!MusicOn)
			{
				MusicOn = true;
				BackGroundSource.Play();
			}
		}
	}
	
	public void BGMusicPlay(int MusicId)
	{
		if(GlobalGameDate.isMusicOn)
		{
			// A repeat call with the same id while music is on is ignored. After a pause with the
			// same id, the clip is kept and Play is called on it.
			if(!MusicOn || curBackGroundMusicId != MusicId)
			{
				MusicOn = true;
				if(BackGroundSource.audio.clip == null || curBackGroundMusicId != MusicId)
				{
					BackGroundSource.audio.clip = BackGroundClip[MusicId];
					curBackGroundMusicId = MusicId;
					BackGroundSource.loop = true;
					loopMoreMusic = false;
				}
				BackGroundSource.Play();
			}
		}
	}
	
	public void SetArrayBGMusicPlay(int MusicId,int MusicIdBegin,int MusicIdOver)
	{
		if(GlobalGameDate.isMusicOn)
		{
			if(!MusicOn || curBackGroundMusicId != MusicId)
			{
				MusicOn = true;
				if(BackGroundSource.audio.clip == null || curBackGroundMusicId != MusicId)
				{
					BackGroundSource.audio.clip = BackGroundClip[MusicId];
					curBackGroundMusicId = MusicId;
					// Looping is off so the source stops at the end of the clip, which is the
					// signal LateUpdate waits for.
					BackGroundSource.loop = false;
				}
				curBeginMusicId = MusicIdBegin;
				curOverMusicId = MusicIdOver;
				// For example, (5, 5, 11) plays clip 5, and LateUpdate then picks one of 5 to 10
				// after each clip ends.
				loopMoreMusic = true;
				BackGroundSource.Play();
			}
		}
	}
	
	public void BGMusicPause()
	{
		if(MusicOn)
		{
			MusicOn = false;
			BackGroundSource.Pause();
		}
	}
	
	public bool CheckBGMusicPlay()
	{
		return MusicOn;
	}
	
	public void PlayEffectSound(int SoundId)
	{
		if(GlobalGameDate.isEffectOn)
		{
			// If every source in the pool is busy, the sound is dropped without notice.
			for(int i = 0; i < EffectSoundSource.Length; i ++)
			{
				if(!EffectSoundSource[i].isPlaying)
				{
					EffectSoundSource[i].audio.clip = EffectSoundClip[SoundId];
					EffectSoundSource[i].loop = false;
					EffectSoundSource[i].Play();
					return;
				}
			}
		}
	}
	
	public void PlaySpecialSound(int SpecialSoundId,int SoundId)
	{
		if(GlobalGameDate.isEffectOn)
		{
			// The request is skipped while that source is still playing, so the current sound is
			// never cut off. PlaySpecialSoundNow restarts it instead.
			if(!SpecialSource[SpecialSoundId].isPlaying)
			{
				SpecialSource[SpecialSoundId].audio.clip = SpecialClip[SoundId];
				SpecialSource[SpecialSoundId].loop = false;
				SpecialSource[SpecialSoundId].Play();
				return;	
			}
		}
	}
	
	public void PlaySpecialSoundNow(int SpecialSoundId,int SoundId)
	{
		if(GlobalGameDate.isEffectOn)
		{
			SpecialSource[SpecialSoundId].audio.clip = SpecialClip[SoundId];
			SpecialSource[SpecialSoundId].loop = false;
			SpecialSource[SpecialSoundId].Play();
			return;	
		}
	}

	public bool GetSpecialSoundPlay(int SpecialSoundId)
	{

		// Returns whether the special source at this index is currently playing.
		if(!SpecialSource[SpecialSoundId].isPlaying)
		{
			return false;
		}

		return true;
		
	}

	/// <summary>
	/// 为游戏播放背景音乐。
	/// </summary>
	/// <param name="MusicId">Music identifier.</param>
	public void PlayGameBgMusic(int MusicId)
	{
		// Unlike BGMusicPlay(int), this always reassigns and restarts the clip, even when the same
		// id is already playing.
		if(GlobalGameDate.isMusicOn)
		{
			MusicOn = true;
			BackGroundSource.audio.clip = BackGroundClip[MusicId];
			curBackGroundMusicId = MusicId;
			BackGroundSource.loop = true;
			loopMoreMusic = false;
			BackGroundSource.Play();
		}
	}
	/// <summary>
	/// Lower bound, included, and upper bound, excluded, for the random pick in LateUpdate. Both
	/// are set by SetArrayBGMusicPlay.
	/// </summary>
	int curBeginMusicId = -1;
	int curOverMusicId = -1;
	void LateUpdate () 
	{

		if(GlobalGameDate.isMusicOn && loopMoreMusic)
		{
			if(MusicOn)
			{
				// A finished non-looping clip leaves the source not playing. A paused source never
				// reaches here because MusicOn is false.
				if(!BackGroundSource.isPlaying)
				{
					// Unity's integer Random.Range never returns the upper bound. With 5 and 11,
					// ids 5 to 10 can be chosen, and equal bounds return that single value.
					int n = Random.Range(curBeginMusicId,curOverMusicId);
					BackGroundSource.audio.clip = BackGroundClip[n];
					BackGroundSource.loop = false;
					BackGroundSource.Play();
				}
			}
		}

	}
}

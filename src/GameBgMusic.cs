/*
 * A panel whose music and sound-effect toggles flip the global on/off flags, start or pause the
 * background music, and change the toggle sprites to match. Sprite names ending in 1 show "on" and
 * names ending in 2 show "off".
 */
using UnityEngine;
using System.Collections;
//背景音乐
public class GameBgMusic : MonoBehaviour
{
    public static bool IsInit = false;

    public UISprite GameMusic;
    public UISprite GameEffect;//音效
    private GameMusicAudioContronler m_GameAudioControler;
    /// <summary>
    /// True for the first three frames, so input that arrives while the panel is still opening
    /// cannot flip a setting.
    /// </summary>
    private bool m_isInit = true;

    void Awake()
    {
        m_GameAudioControler = GameObject.Find("GameAudioBg").GetComponent<GameMusicAudioContronler>();

        // Sets the sprites from the saved flags before the first frame, so the icons are right at
        // once.
        GameMuiscControl();
    }

    void GameMuiscControl()
    {
        if (GlobalGameDate.isMusicOn)
        {
            GameMusic.spriteName = "uigamerunmusic1";
        }
        else
        {
            GameMusic.spriteName = "uigamerunmusic2";
        }
        if (GlobalGameDate.isEffectOn)
        {
            GameEffect.spriteName = "uigameruneffect1";
        }
        else
        {
            GameEffect.spriteName = "uigameruneffect2";
        }
    }
    private IEnumerator Start()
    {
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        m_isInit = false;
    }
    public void MusicControl()
    {
        if (m_isInit) return;

        if (!GlobalGameDate.isMusicOn)
        {
            GlobalGameDate.isMusicOn = true;
            // The music flag is changed before the controller is told to play or pause, and then
            // the sprites are refreshed from the new flag.
            m_GameAudioControler.BGMusicPlay();
        }
        else
        {
            GlobalGameDate.isMusicOn = false;
            m_GameAudioControler.BGMusicPause();
        }
        GameMuiscControl();
    }
    //音效
    public void SoundControl()
    {
        if (m_isInit) return;

        if (!GlobalGameDate.isEffectOn)
        {
            GlobalGameDate.isEffectOn = true;
        }
        else
        {
            GlobalGameDate.isEffectOn = false;
        }
        // Only the global flag and NGUI's sound switch are changed here; no sound is played or
        // stopped directly.
        NGUITools.SetSoundOpen(GlobalGameDate.isEffectOn);

        GameMuiscControl();
    }
}

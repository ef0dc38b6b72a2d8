/*
 * Plays the intro CG once on first launch, and either button ends it and loads the main menu. Two
 * PlayerPrefsX keys carry state across launches. SaveCG set to 1 marks the intro as seen, so later
 * launches jump straight to the menu. SaveInitGame steps from 0 to 1 on first start and from 1 to
 * 2 when the intro ends, and each step is sent once as an analytics event.
 */
using UnityEngine;
public class GameCGControler : MonoBehaviour
{
    public UIEventListener ButtonPress;

    public UIEventListener NextCG;

    public UIAnimationButton CGAnim;

    public GameMusicAudioContronler MusicAudioContronler;

    int Index = 0;

    public static string SaveCG = "SaveCG";
    public static string SaveInitGame = "SaveInitGame";
    void Start()
    {
        ButtonPress.onClick = ButtonExitOnClick;
        NextCG.onClick = ButtonPressOnClick;

        Index = 0;
        GameTalkingData.getInstance().OnStart();//开始
        int m_Value = 0;
        if (PlayerPrefsX.HasKey(SaveInitGame))
        {
            m_Value = PlayerPrefsX.GetInt(SaveInitGame);
        }
        // A missing key reads as 0, so step 1 is logged only on the very first launch.
        if (m_Value == 0)
        {
            m_Value = 1;
            GameTalkingData.getInstance().OnEvent("InitGameStep", "Step", m_Value.ToString(),m_Value.ToString(),Fps.GetFps().ToString());
            PlayerPrefsX.SetInt(SaveInitGame, m_Value);
        }
        
        CGAnim.setPressState();
        int m_Cg = 0;
        if (PlayerPrefsX.HasKey(SaveCG))
        {
            m_Cg = PlayerPrefsX.GetInt(SaveCG);
        }
        if (m_Cg == 1)
        {
            CGAnim.gameObject.SetActive(false);
            Application.LoadLevel(Loading.LoadMainMeun);
            return;
        }
        else
        {
            // The music starts only when the intro is actually going to play.
            if (GlobalGameDate.isMusicOn == true)
            {
                MusicAudioContronler.BackGroundSource.Play();
            }
        }
    }
    void OnDestory()
    {
    }
    private void ButtonPressOnClick(GameObject button)
    {
        CGOver(1);
    }
    private void ButtonExitOnClick(GameObject button)
    {
        CGOver(1);
    }
    /// <summary>
    /// Index here is the parameter, not the field. Both buttons pass 1, so the CancelCG event is
    /// sent whenever the step from 1 to 2 happens.
    /// </summary>
    private void CGOver(int Index)
    {
        PlayerPrefsX.SetInt(SaveCG, 1);
        int m_Value = 0;
        if (PlayerPrefsX.HasKey(SaveInitGame))
        {
            m_Value = PlayerPrefsX.GetInt(SaveInitGame);
        }
        if (m_Value == 1)
        {
            m_Value = 2;
            GameTalkingData.getInstance().OnEvent("InitGameStep", "Step", m_Value.ToString(), m_Value.ToString(), Fps.GetFps().ToString());
            PlayerPrefsX.SetInt(SaveInitGame, m_Value);
            if(Index==1)
            {
                GameTalkingData.getInstance().OnEvent("CancelCG", "Step", m_Value.ToString());
                PlayerPrefsX.SetInt(SaveInitGame, m_Value);
            }
        }

        CGAnim.gameObject.SetActive(false);
        Application.LoadLevel(Loading.LoadMainMeun);
    }
    void Update()
    {
        if (CGAnim.gameObject.activeSelf == true)
        {
            if (CGAnim.isNormal() == true)
            {
            }
        }
    }
}

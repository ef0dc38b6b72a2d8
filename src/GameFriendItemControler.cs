/*
 * Fills and drives one friend row: Init copies a MyFriends entry's head, name, level, stars and
 * score into the UI and picks a rank sprite from the score. When TypeID is 1, the row acts as a
 * delete toggle. Each click flips IsDelete and swaps the select icon and the background. The
 * delete list reads IsDelete and GetMyFriend when the user confirms.
 */
using UnityEngine;

public class GameFriendItemControler : MonoBehaviour
{
    public int TypeID;

    public UIEventListener Button_OnClick;

    public UISprite Item_PlayerHead;
    public UILabel Item_PlayerName;
    public UILabel Item_PlayerLevel;
    public UILabel Item_PlayerStar;
    public NumberUISprite Item_Score;
    public UISprite Item_RankLevel;

    public UISprite Item_SelectIcon;
    public UISprite Item_Bg;

    [HideInInspector]
    public MyFriends m_Player;
    public int Item_Index;

    private bool isDelete = false;
    public bool IsDelete { get { return isDelete; } set { isDelete = value; } }

    public MyFriends GetMyFriend() {
        return m_Player;
    }

    void Start(){
        Button_OnClick.onClick = ItemButton_OnClick;
    }

    public void Init(int Index, MyFriends player)
    {
        m_Player = player;
        Item_Index = Index;
        Item_PlayerHead.spriteName = "GameSet_Head" + m_Player.PlayerHead;
        Item_PlayerName.text = m_Player.PlayerName;
        Item_PlayerLevel.text = "第" + m_Player.PlayerMaxLevel + "关";
        Item_PlayerStar.text = m_Player.PlayerMaxStar.ToString() + "星";
        Item_Score.SetNumber(m_Player.PlayerScoreFlash);
        // CheckFriendLevelNum turns the score into an index into scoreLevelName2, which picks the
        // rank badge sprite.
        int iType = GameFlashRankControler.CheckFriendLevelNum(m_Player.PlayerScoreFlash);
        Item_RankLevel.spriteName = GameFlashRankControler.scoreLevelName2[iType];
        // Only rows with TypeID 1 show delete state; other rows keep the select icon and
        // background they already have.
        if (TypeID == 1) {
            RefreshDelSelect();
        }
    }

    void RefreshDelSelect() {
        Item_SelectIcon.gameObject.SetActive(isDelete);
        if (isDelete)
        {
            Item_Bg.spriteName = "phb-1a";
        }
        else {
            Item_Bg.spriteName = "phb-2a";
        }
    }

    void ItemButton_OnClick(GameObject button)
    {
        if (TypeID == 1) {
            // The flag only marks the row; nothing is deleted until the list's confirm button
            // reads IsDelete.
            isDelete = !isDelete;
            RefreshDelSelect();
        }
    }
}

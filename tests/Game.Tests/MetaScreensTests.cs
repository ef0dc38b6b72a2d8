/*
 * Drives the gold shop, item shop, pets and settings screens from a fresh Boot() through the Click
 * and Label helpers, as a player would. Game_Gold is checked as silver and Game_Crystal as gold.
 * Each test sets gold or silver to its cost plus a small remainder, so the remainder proves the
 * exact price paid. Every test ends by requiring that no exception was logged during the run.
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;
using static TestGame;

public class MetaScreensTests
{
	[Fact]
	public void SilverShopBuysWithGoldAndRefusesWhenShortAndGiftEndsUnpaid()
	{
		GameGUIControler gui = Boot();
		Click("SliverButton");
		Assert.Equal(GameGUIControler.GUIID_GameGoldSliverShop, gui.CurrentGUIID);
		// Saved so the unpaid gift purchase below can be shown to leave silver unchanged.
		int silver = GlobalGameDate.Game_Gold;
		Assert.Equal(0, (int)GlobalGameDate.Game_Crystal);
		Click("OnBuy");
		Assert.Equal("金币不足！是否购买？", Labels("UI_SureBuyGold"));
		Click("Button_OK");
		// BillingSdk.TestAnswerPaid is not set here, so the pay call for BP00000018 is recorded
		// but ends unpaid: no gold and no first-gift flag.
		Click("Button_Buy1");
		Assert.Contains(BillingSdk.Calls, c => c.StartsWith("Pay BP00000018 "));
		Assert.Equal(0, (int)GlobalGameDate.Game_Crystal);
		Assert.False((bool)GlobalGameDate.BuyFirstGift);
		Assert.Equal(silver, (int)GlobalGameDate.Game_Gold);
		Click("Button_Exit");
		Assert.Null(Screen("GameBuyGold"));
		GlobalGameDate.Game_Crystal = 150;
		Click("Button2");
		// Filtering to ItemType 1 and sorting by ItemIndex makes items[0] and items[1] the first
		// two silver packs, whatever their order in the hierarchy.
		GameGlodSliverShopItem[] items = Screen("GameGoldSliverShop").GetComponentsInChildren<GameGlodSliverShopItem>().Where(x => x.ItemType == 1).OrderBy(x => x.ItemIndex).ToArray();
		Click(items[0].OnBuy);
		Click(items[1].OnBuy);
		// 150 gold minus 30 left means the two packs cost 120 together, and they add 5000 + 27500
		// silver.
		Assert.Equal(30, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(silver + 5000 + 27500, (int)GlobalGameDate.Game_Gold);
		Assert.Equal((silver + 32500).ToString(), gui.ShowTopData.SliverNum.text);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ItemShopSpendsGoldOnGoodsAndSendsAShortPlayerToTheGoldShop()
	{
		GameGUIControler gui = Boot();
		gui.ShowGameShop();
		EngineHost.RunFrames(2);
		// 35 gold: Get1 and Get4 cost 30 together, leaving 5, and give 10 energy goods and 5000
		// silver.
		GlobalGameDate.Game_Crystal = 35;
		int silver = GlobalGameDate.Game_Gold, energy = GlobalGameDate.GameEnergyGood[0];
		Click("Button_Get1");
		Click("Button_Get4");
		Assert.Equal(energy + 10, (int)GlobalGameDate.GameEnergyGood[0]);
		Assert.Equal(silver + 5000, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(5, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal("5", Screen("GameShop").GetComponent<GameShopControler>().HasGoldLabel.text);
		// With only 5 gold, Get2 spends nothing and switches the GUI to the gold and silver shop.
		Click("Button_Get2");
		Assert.Equal(5, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(GameGUIControler.GUIID_GameGoldSliverShop, gui.CurrentGUIID);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void PetsUnlockWithGoldEquipAndLevelUpWithSilver()
	{
		GameGUIControler gui = Boot();
		gui.ShowGamePets();
		EngineHost.RunFrames(2);
		GamePetsControler pets = Screen("GamePets").GetComponent<GamePetsControler>();
		GamePetsItem pet1 = pets.GetGamePetsItem(1);
		Click(pet1.PetButton);
		Assert.Equal(1, GamePetsControler.SelectPetIndex);
		Assert.Equal(GameReadyControler.PetsName[1], pets.PetName.text);
		int price = GamePetsControler.GetPetsPrice(1);
		Click(pets.LockButton);
		Assert.Equal("金币不足！是否购买？", Labels("UI_SureBuyGold"));
		Click("Button_Cancel");
		Assert.Equal(0, (int)GlobalGameDate.GamePets[1]);
		// The cost plus 7 leaves exactly 7 gold once the unlock is paid.
		GlobalGameDate.Game_Crystal = price + 7;
		Click(pets.LockButton);
		Assert.Equal(1, (int)GlobalGameDate.GamePets[1]);
		Assert.Equal(7, (int)GlobalGameDate.Game_Crystal);
		Click(pets.EquipButton);
		// Equipping pet index 1 stores 2 in GameUsePet.
		Assert.Equal(2, (int)GlobalGameDate.GameUsePet);
		Click(pets.UpLevelButton);
		GamePetsUpLevelControler up = Screen("GamePetsUpLevel").GetComponent<GamePetsUpLevelControler>();
		int level = GlobalGameDate.GamePetsLevel[1];
		// The silver level-up cost plus 3 leaves exactly 3 silver afterwards.
		GlobalGameDate.Game_Gold = GamePetsControler.GetUpLevelPriceSilver(1) + 3;
		Click(up.SliverUpButton);
		Assert.Equal(level + 1, (int)GlobalGameDate.GamePetsLevel[1]);
		Assert.Equal(3, (int)GlobalGameDate.Game_Gold);
		Click(up.GoldsUpButton);
		// This prompt ends in a comma, unlike the exclamation mark of the unlock prompt above.
		Assert.Equal("金币不足，是否购买？", Labels("UI_SureBuyGold"));
		Assert.Equal(level + 1, (int)GlobalGameDate.GamePetsLevel[1]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void SettingsSwitchSoundSaveAndRefuseAForbiddenName()
	{
		GameGUIControler gui = Boot();
		GameSettingControler set = gui.ShowGameSetting().GetComponent<GameSettingControler>();
		EngineHost.RunFrames(2);
		Assert.True((bool)GlobalGameDate.isMusicOn);
		Click("Button_Music");
		Click("Button_Effect");
		Click("Button_Set");
		Assert.False((bool)GlobalGameDate.isMusicOn);
		Assert.False((bool)GlobalGameDate.isEffectOn);
		Assert.Equal(1, GlobalGameDate.Game_Operation);	// touch -> buttons
		Assert.Equal(0, PlayerPrefsX.GetInt(GlobalGameDate.SaveMusicOnName));
		Assert.Equal(0, PlayerPrefsX.GetInt(GlobalGameDate.SaveEffectOnName));
		set.PlayerName.value = "小明";
		set.InputOK();
		// The angle brackets make InputOK refuse this name with a dialog, so the name accepted
		// just before it stays.
		set.PlayerName.value = "小<明>";
		set.InputOK();
		EngineHost.RunFrames(2);
		Assert.Equal("该字符禁止输入！请重新输入其它昵称！", Labels("UI_SureBuy"));
		Assert.Equal("小明", (string)GlobalGameDate.PlayerName);
		Click("Button_OK");
		Click(set.Button_Show[0]);
		Assert.Null(Screen("GameSetting"));
		Assert.Equal("小明", (string)GlobalGameDate.PlayerName);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}

/*
 * Shows the upgrade panel for the pet at index TypeID and raises that pet's level, up to 10, by
 * spending either GlobalGameDate.Game_Gold (silver button) or Game_Crystal (gold button). Start
 * wires the three buttons and calls Init, which picks a random show animation, shows only the
 * matching icon and the in-battle marker, then calls SetPetLevelUp to fill level, stat bonuses,
 * prices and skill text from GlobalGameDate, GameReadyControler and GamePetsControler. Each
 * successful purchase deducts the price, increments GamePetsLevel[TypeID], replays the level-up
 * animation, redraws through SetPetLevelUp and saves. A shortfall opens a confirm dialog and
 * records result so UI_SureDialog_ResultOK knows which shop to open; exiting hands control back to
 * CobjControler and destroys the panel at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GamePetsUpLevelControler : MonoBehaviour {
	public UIEventListener ExitButton;	//继续游戏按钮
	public UIEventListener SliverUpButton;	//银币升级按钮(觉醒)
	public UIEventListener GoldsUpButton;	//金币升级按钮
	
	/// <summary>
	/// Zero-based pet index into PetsStarLevel, GamePetsLevel, PetsSkill and PetsUnLockSkillLevel;
	/// GameUsePet is compared against TypeID+1, so that value is one-based.
	/// </summary>
	public int TypeID;
	
	public UISprite PetStar;		//宠物星星
	public UIAnimationButton[] PetsIcon;	//10只宠物图标
	public UISprite PetBattle;		//宠物已出战标识
	public NumberUISprite PetLevel;		//当前等级
	public UISlider PetLevelSlider;		//当前等级进度
	public UILabel[] PetCurAdd;		//当前加成
	public UILabel[] PetUpAdd;		//升级加成
	/// <summary>
	/// Holds three sprites per bonus row, read as 3*i, 3*i+1 and 3*i+2, so its length must be at
	/// least three times PetCurAdd.Length.
	/// </summary>
	public UISprite[] PetAddSprite;		//3个标识：占位，%，攻速
	public UILabel PetPriceSliver;		//银币觉醒价格
	public UILabel PetPriceGolds;		//金币升级价格
	public UIAnimationButton PetShowAnim;	//宠物展示动画
	
	public GameObject PetCanLevel;		//宠物能否升级标识
	public UIAnimationButton PetUpLevel;	//宠物升级动画
	
	public UILabel PetSkill;		//宠物技能描述
	public UILabel PetSkillLimit;		//宠物技能限制标识
	public GameObject PetSkillLockBg;	//宠物技能锁定标识
	public UISprite PetSkillName;		//宠物技能标识
	public UILabel PetSkillCurAdd;		//宠物技能当前等级效果
	public UILabel PetSkillUpAdd;		//宠物技能下一等级效果
	public UILabel PetSkillCurAdd1;		//宠物1001只有一个数据
	
	[HideInInspector]
	public GameObject CobjControler;	//上层传过来的控制器
	
	private GameGUIControler gameGui;
	
	/// <summary>
	/// 0 when no dialog is pending, 1 after a Game_Gold shortfall, 2 after a Game_Crystal
	/// shortfall; both dialog callbacks reset it to 0.
	/// </summary>
	private int result;
	
	void Start () {
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		ExitButton.onClick	= ExitOnClick;
		SliverUpButton.onClick	= SliverOnClick;
		GoldsUpButton.onClick	= GoldsOnClick;
		
		Init();
	}
	
	//设置当前数据
	void Init()
	{
		//随机展示动画
		int index = Random.Range(0,PetShowAnim.anim_pressArray.Length);
		// Random.Range with int arguments excludes the upper bound, so any entry of
		// anim_pressArray can be picked and none past its end.
		PetShowAnim.setPressArrayState(PetShowAnim.anim_pressArray[index]);
		//设置星星
		PetStar.spriteName = "cw-"+GameReadyControler.PetsStarLevel[TypeID]+"a";
		//设置图标
		for( int i=0 ; i<PetsIcon.Length ; i++ )
		{
			// Only the icon whose array position equals TypeID stays active, so PetsIcon must be
			// ordered by pet index.
			if( i == TypeID )
				PetsIcon[i].gameObject.SetActive(true);
			else
				PetsIcon[i].gameObject.SetActive(false);
		}
		//判断出战标识
		if( (int)GlobalGameDate.GameUsePet == TypeID+1 )
			PetBattle.gameObject.SetActive(true);
		else
			PetBattle.gameObject.SetActive(false);
		//升级动画隐藏
		PetUpLevel.gameObject.SetActive(false);
		//当前等级及加成
		SetPetLevelUp();
	}
	//升级动画回调(隐藏)
	void ShowUpLevelAnimOver(GameObject Cobj)
	{
		PetUpLevel.gameObject.SetActive(false);
	}
	//升级后的展示
	void SetPetLevelUp()
	{
		//等级设置
		PetLevel.SetNumber((int)GlobalGameDate.GamePetsLevel[TypeID]);
		// The slider treats 10 as the top level, so level 4 fills it to 0.4 and level 10 fills it
		// completely.
		PetLevelSlider.value =(int)GlobalGameDate.GamePetsLevel[TypeID]*1.0f/10f;
		
		//当前加成及增加后加成
		for( int i=0 ; i<PetCurAdd.Length ; i++ )
		{
			// The bonus comes back as a fraction and is scaled by 100 for display, so 0.125 is
			// shown from 12.5.
			float curAdd = GamePetsControler.GetPetsCurLevelAddPro(TypeID,i,(int)GlobalGameDate.GamePetsLevel[TypeID])*100;
			PetCurAdd[i].text = "+"+CTools.GetFloatNum(curAdd,1)+"%";
			// The same lookup at level+1 fills the next-level column; at level 10 these labels are
			// overwritten further down with 已达上限.
			float upAdd = GamePetsControler.GetPetsCurLevelAddPro(TypeID,i,(int)GlobalGameDate.GamePetsLevel[TypeID]+1)*100;
			PetUpAdd[i].text = "+"+CTools.GetFloatNum(upAdd,1)+"%";
			//设置标识
			int ProType = GamePetsControler.GetPetsProType(TypeID,i);
			GamePetsControler.SetPetAddSprite1(ProType,PetAddSprite[3*i]);
			GamePetsControler.SetPetAddSprite2(ProType,PetAddSprite[3*i+1],PetAddSprite[3*i+2]);
		}
		
		//是否提升
		if( (int)GlobalGameDate.GamePetsLevel[TypeID] >= 10 )
			PetCanLevel.SetActive(false);
		else
			PetCanLevel.SetActive(true);
		
		//银币升级价格
		PetPriceSliver.text = GamePetsControler.GetUpLevelPriceSilver(TypeID).ToString();
		//金币升级价格
		PetPriceGolds.text = GamePetsControler.GetUpLevelPriceGold(TypeID).ToString();
		
		//设置技能描述
		PetSkill.text = GameReadyControler.PetsSkill[TypeID];
		//技能限制提示
		if( TypeID <= 2 ) PetSkillLimit.gameObject.SetActive(true);
		else PetSkillLimit.gameObject.SetActive(false);
		
		//技能标识
		PetSkillName.spriteName = "cw-"+(53-TypeID)+"a";
		//技能加成描述
		if( (int)GlobalGameDate.GamePetsLevel[TypeID] >= GameReadyControler.PetsUnLockSkillLevel[TypeID] )	//解锁
		{
			// Every value display is hidden first, and each case below re-enables only the one it
			// writes to.
			PetSkillLockBg.SetActive(false);
			PetSkillCurAdd.transform.parent.gameObject.SetActive(false);	//专属数据隐藏
			PetSkillCurAdd1.gameObject.SetActive(false);	//1001专属数据隐藏
			
			bool isLevelAdd = false;
			int curAdd = 0;
			int upAdd = 0;
			switch( TypeID )	//直接显示技能加成百分比
			{
				case 0:	//烟弹
					isLevelAdd = true;
					// Level 4 gives +12% now and +15% at the next level.
					curAdd = 3*(int)GlobalGameDate.GamePetsLevel[TypeID];
					upAdd = 3*((int)GlobalGameDate.GamePetsLevel[TypeID]+1);
					break;
				case 1:	//金币
					isLevelAdd = true;
					curAdd = 2*(int)GlobalGameDate.GamePetsLevel[TypeID];
					upAdd = 2*((int)GlobalGameDate.GamePetsLevel[TypeID]+1);
					break;
				case 2:	//电池
					// Pets 2 to 6 show a fixed text that does not change with level.
					PetSkillCurAdd1.gameObject.SetActive(true);
					PetSkillCurAdd1.text = "60%概率";
					break;
				case 3:	//钟表
					PetSkillCurAdd1.gameObject.SetActive(true);
					PetSkillCurAdd1.text = "步骤+5或时间+15";
					break;
				case 4:	//猪精
					PetSkillCurAdd1.gameObject.SetActive(true);
					PetSkillCurAdd1.text = "连击奖励的时间加倍";
					break;
				case 5:	//露珠
					PetSkillCurAdd1.gameObject.SetActive(true);
					PetSkillCurAdd1.text = "一定概率";
					break;
				case 6:	//薰香
					PetSkillCurAdd1.gameObject.SetActive(true);
					PetSkillCurAdd1.text = "得分x2";
					break;
				case 7:	//猴酒
					isLevelAdd = true;
					curAdd = 10*(int)GlobalGameDate.GamePetsLevel[TypeID];
					upAdd = 10*((int)GlobalGameDate.GamePetsLevel[TypeID]+1);
					break;
				case 8:	//骨符
					PetSkillCurAdd.transform.parent.gameObject.SetActive(true);
					// The cap starts at 5 on the unlock level and rises by 2 per level; with an
					// unlock level of 3, level 5 gives 5+2*2 = 9 and the next level gives 11.
					curAdd = 5+2*((int)GlobalGameDate.GamePetsLevel[TypeID]-GameReadyControler.PetsUnLockSkillLevel[TypeID]);
					upAdd = 5+2*((int)GlobalGameDate.GamePetsLevel[TypeID]-GameReadyControler.PetsUnLockSkillLevel[TypeID]+1);
					// At level 9 the next level removes the cap, and at level 10 both labels read
					// 无限制.
					if( (int)GlobalGameDate.GamePetsLevel[TypeID] == 9 )	//下一级无限
					{
						PetSkillCurAdd.text = "上限"+curAdd;
						PetSkillUpAdd.text = "无限制";
					}
					else if( (int)GlobalGameDate.GamePetsLevel[TypeID] == 10 )	//无限制
					{
						PetSkillCurAdd.text = "无限制";
						PetSkillUpAdd.text = "无限制";
					}
					else
					{
						PetSkillCurAdd.text = "上限"+curAdd;
						PetSkillUpAdd.text = "上限"+upAdd;
					}
					break;
				case 9:	//陨石
					isLevelAdd = true;
					// Level 4 gives 10+5*4 = 30%, and the next level gives 35%.
					curAdd = 10+5*(int)GlobalGameDate.GamePetsLevel[TypeID];
					upAdd = 10+5*((int)GlobalGameDate.GamePetsLevel[TypeID]+1);
					break;
			}
			
			// Only cases 0, 1, 7 and 9 set isLevelAdd, so their value row is shown here with
			// percent signs.
			if( isLevelAdd )	//根据宠物等级来加的百分比
			{
				PetSkillCurAdd.transform.parent.gameObject.SetActive(true);
				PetSkillCurAdd.text = "+"+curAdd+"%";
				PetSkillUpAdd.text = "+"+upAdd+"%";
			}
		}
		else	//未解锁
		{
			// While the skill is locked the lock background is shown, the value row is hidden, and
			// PetSkillCurAdd1 carries the 未激活 text.
			PetSkillLockBg.SetActive(true);
			PetSkillCurAdd.transform.parent.gameObject.SetActive(false);
			PetSkillCurAdd1.text = "未激活";
		}
		
		// This runs after everything above, so at level 10 it replaces every next-level label,
		// including case 8's 无限制.
		if( (int)GlobalGameDate.GamePetsLevel[TypeID] >= 10 )	//升满级
		{
			PetSkillUpAdd.text = "已达上限";
			for( int i=0 ; i<PetUpAdd.Length ; i++ )
			{
				PetUpAdd[i].text = "已达上限";
			}
		}
	}
	
	//按钮回调事件
	void ExitOnClick(GameObject button)
	{
		// The destroy waits until the end of the frame, so the lines below still run on this
		// object.
		StartCoroutine(CloseGameObject());
		if( CobjControler != null )
		{
			// Re-enables clicks on the top data bar and on CobjControler, then asks its
			// GamePetsControler, if it has one, to refresh every pet so the new level shows in the
			// list.
			gameGui.ShowTopData.SetButtonCanOnClick(true);
			CTools.SetButtonCanOnClick(CobjControler,true);
			GamePetsControler controler = CobjControler.GetComponent<GamePetsControler>();
			if( controler != null )
			{
				controler.RefreshAllPets();
			}
		}
	}
	
	//金币升级
	void GoldsOnClick(GameObject button)
	{
		// The gold button spends Game_Crystal and goes ahead only below level 10 when the balance
		// covers the price.
		if( (int)GlobalGameDate.GamePetsLevel[TypeID] < 10 && (int)GlobalGameDate.Game_Crystal >= GamePetsControler.GetUpLevelPriceGold(TypeID) )
		{
			int num = GamePetsControler.GetUpLevelPriceGold(TypeID);
			GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal-num;
			GameTalkingData.getInstance().OnEvent("UseGolds","GoldsNum",num,"GoldsType","升级宠物"+TypeID);
			// Both the analytics event and CheckActOver_Pet5 run before the increment at 244, at
			// the same point where num was read.
			GameNewYearGiftControler.CheckActOver_Pet5(GamePetsControler.GetUpLevelPriceGold(TypeID));
			GlobalGameDate.GamePetsLevel[TypeID]++;
			PetUpLevel.gameObject.SetActive(true);
			PetUpLevel.setPressState();
			SetPetLevelUp();
			// Both saves are needed because the purchase changes a currency balance and the pet
			// level.
			GlobalGameDate.SaveGold();
			GlobalGameDate.SaveGoods();
		}
		else if( (int)GlobalGameDate.GamePetsLevel[TypeID] >= 10 )
		{
			gameGui.UI_SureBuy(this.gameObject,28,"等级已达上限，无法升级！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
		else if( (int)GlobalGameDate.Game_Crystal < GamePetsControler.GetUpLevelPriceGold(TypeID) )
		{
			// Set before the dialog opens so that UI_SureDialog_ResultOK opens the not-enough
			// screen.
			result = 2;
			gameGui.UI_SureBuy(this.gameObject,50,"金币不足，是否购买？",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
	}
	
	//银币升级
	void SliverOnClick(GameObject button)
	{
		// Mirrors GoldsOnClick but spends Game_Gold; here the level is incremented before the
		// analytics event, and CheckActOver_Pet5 is not called.
		if( (int)GlobalGameDate.GamePetsLevel[TypeID] < 10 && (int)GlobalGameDate.Game_Gold >= GamePetsControler.GetUpLevelPriceSilver(TypeID) )
		{
			int num = GamePetsControler.GetUpLevelPriceSilver(TypeID);
			GlobalGameDate.Game_Gold = (int)GlobalGameDate.Game_Gold-num;
			GlobalGameDate.GamePetsLevel[TypeID]++;
			GameTalkingData.getInstance().OnEvent("UseSilver","SilverNum",num,"SilverType","升级宠物"+TypeID);
			PetUpLevel.gameObject.SetActive(true);
			PetUpLevel.setPressState();
			SetPetLevelUp();
			GlobalGameDate.SaveGold();
			GlobalGameDate.SaveGoods();
		}
		else if( (int)GlobalGameDate.GamePetsLevel[TypeID] >= 10 )
		{
			gameGui.UI_SureBuy(this.gameObject,28,"等级已达上限，无法升级！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
		else if( (int)GlobalGameDate.Game_Gold < GamePetsControler.GetUpLevelPriceSilver(TypeID) )
		{
			// Set before the dialog opens so that UI_SureDialog_ResultOK opens the shop with
			// argument 1.
			result = 1;
			gameGui.UI_SureBuy(this.gameObject,50,"银币不足，是否购买？",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
	}
	
	//不足确定事件
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject,true);
		// Each shortfall first closes this panel through ExitOnClick and then opens its shop;
		// result 0, as after the max-level dialog, only re-enables the collider.
		if( result == 1 )
		{
			ExitOnClick(null);
			gameGui.ShowGameGlodSliverShop(1);
		}
		else if( result == 2 )
		{
			ExitOnClick(null);
			gameGui.ShowGameGoldNotEnough(this.gameObject);
		}
		// Cleared so that a later dialog does not act on this shortfall again.
		result = 0;
	}
	//不足取消事件
	void UI_SureDialog_ResultCancel()
	{
		result = 0;
		CTools.SetBoxCollider(gameObject,true);
	}
	
	IEnumerator CloseGameObject()
	{
		// Waiting until the end of the frame lets the rest of the current callback finish before
		// the object is destroyed.
		yield return new WaitForEndOfFrame();
		
		Destroy(gameObject);
	}
	
	void Update()
	{
		// Escape and Home act like the exit button, but only while CTools.GetCanOnClick reports
		// that ExitButton is clickable.
		if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) )
		{
			if( CTools.GetCanOnClick(ExitButton) )
				ExitOnClick(null);
		}
	}
	
}

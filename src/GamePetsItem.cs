/*
 * Shows one pet cell: Init, called by the pet screen, stores the TypeId and parent and fills the
 * name, star and icon. SetPetSelect redraws the level, selected background, lock overlays and
 * equipped marker from shared state. A click selects through the controller and then redraws this
 * cell and the previously selected one.
 */
using UnityEngine;

public class GamePetsItem : MonoBehaviour {
	public UIEventListener PetButton;
	public int TypeId;
	public int ItemIndex;
	public UILabel PetName;
	public UISprite PetStar;
	public UISprite PetIcon;
	public UISprite PetBattle;
	public UISprite PetLock1;
	public UISprite PetLock2;
	public UISprite PetBg;
	public NumberUISprite PetLevel;

	GamePetsControler petsControler;
	
	// Use this for initialization
	void Start () {
		 PetButton.onClick = PetOnClick;
	}
	void PetOnClick(GameObject button)
	{
		// Looks up the previous cell before SelectPet changes SelectPetIndex; afterwards the
		// lookup would find this cell instead.
		if (GamePetsControler.SelectPetIndex != TypeId) {
			GamePetsItem tempPetItem = petsControler.GetGamePetsItem(GamePetsControler.SelectPetIndex);
			petsControler.SelectPet (TypeId,false);
			SetPetSelect();
			tempPetItem.SetPetSelect();
		}
	}
	public void Init(int Index,int TypeIndex,GamePetsControler parentControler)
	{
		ItemIndex = Index;
		TypeId = TypeIndex;
		petsControler = parentControler;
		PetName.text = GameReadyControler.PetsName [TypeId];
		PetStar.spriteName = "cw-"+GameReadyControler.PetsStarLevel [TypeId]+"a";
		PetIcon.spriteName = GameReadyControler.PetsIcon[TypeId];
		SetPetSelect ();
	}
	
	public void SetPetSelect()
	{
		PetLevel.SetNumber ((int)GlobalGameDate.GamePetsLevel [TypeId]);
		if (GamePetsControler.SelectPetIndex == TypeId) {
			PetBg.spriteName = "cw-35a";
				}else{
						PetBg.spriteName = "cw-36a";
						}
		if (GlobalGameDate.GamePets [TypeId] > 0) {
			PetLock1.gameObject.SetActive(false);
			PetLock2.gameObject.SetActive(false);
				}else
				{
					PetLock1.gameObject.SetActive(true);
					PetLock2.gameObject.SetActive(true);
				}
		if (GlobalGameDate.GameUsePet == TypeId + 1) {
			PetBattle.gameObject.SetActive(true);
		}else
		{
			PetBattle.gameObject.SetActive(false);
		}
		
	}
	// Update is called once per frame
	void  Update () {
	
	}
}

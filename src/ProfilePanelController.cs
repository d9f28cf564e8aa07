/*
 * Fills the profile panel from saved data each time it is enabled: the current character's sprite,
 * its weapon sprite and level, both pet slots, the coin count and nine best and total statistics.
 * The pet slot buttons open the buy-slot dialog when the slot holds a negative pet index, or else
 * the pet picker, after telling the picker which side it serves. Buying a slot costs 20000 coins
 * and is saved at once. While enabled the panel listens to SelectPetPanelController.Refresh, so a
 * pick made in the picker redraws both slots.
 */
using UnityEngine;
using System.Collections;

public class ProfilePanelController : MonoBehaviour {
	
	/// <summary>
	/// Indexed by current_character, 0 to 2.
	/// </summary>
	public Sprite[] CharacterSprite;
	public UILabel bulletLevelLab;
	public UI2DSprite character;
	public UI2DSprite bullet;
	public UI2DSprite leftpet;
	public UI2DSprite rightpet;
	public GameObject addPetNest;
	public GameObject SelectPet;
	public GameObject NoCoin;
	public SelectPetPanelController selectpet;
	public UILabel coinLabel;
	public UILabel[] bestList;
	
	private GameDataEditor.GDEUserData userdata;
	/// <summary>
	/// Per-character records, loaded lazily through the properties below.
	/// </summary>
	private GameDataEditor.GDECharacterData characterdata1;
	private GameDataEditor.GDECharacterData characterdata2;
	private GameDataEditor.GDECharacterData characterdata3;
	private int bullet_level;
	/// <summary>
	/// Side of the last pet button pressed; confirmBuyNest uses it to pick which slot to fill.
	/// </summary>
	private bool isleft = true;
	
	void OnEnable(){
		initData();
		initBestList();
		SelectPetPanelController.Refresh += refreshPets;
	}
	
	void OnDisable(){
		SelectPetPanelController.Refresh -= refreshPets;
	}

	/// <summary>
	/// Fetched once and cached for the component's life, so later enables reuse the same object.
	/// </summary>
	private GameDataEditor.GDEUserData UserData {
		get {
			if(userdata == null ){
				userdata = GamedataManager.instance.getUserData();
			}
			return userdata;
		}
	}
	
	private GameDataEditor.GDECharacterData CharacterData1 {
		get {
			if(characterdata1 == null ){
				characterdata1 = GamedataManager.instance.getCharacter1();
			}
			return characterdata1;
		}
	}
	
	private GameDataEditor.GDECharacterData CharacterData2 {
		get {
			if(characterdata2 == null ){
				characterdata2 = GamedataManager.instance.getCharacter2();
			}
			return characterdata2;
		}
	}
	
	private GameDataEditor.GDECharacterData CharacterData3 {
		get {
			if(characterdata3 == null ){
				characterdata3 = GamedataManager.instance.getCharacter3();
			}
			return characterdata3;
		}
	}
	
	private void initData(){		
		// The weapon path is the character's two-digit number, "_0", then the level: character 1
		// at level 3 loads weapon/02_03, and at level 12 loads weapon/02_012. Any other
		// current_character leaves both sprites unchanged.
		switch(UserData.current_character){
			case 0:
				character.sprite2D = CharacterSprite[0];
				bullet_level = CharacterData1.bullet_level;
				bullet.sprite2D = Resources.Load("weapon/01_0"+bullet_level,typeof(Sprite)) as Sprite;		
				break;
			case 1:
				character.sprite2D = CharacterSprite[1];
				bullet_level = CharacterData2.bullet_level;
				bullet.sprite2D = Resources.Load("weapon/02_0"+bullet_level,typeof(Sprite)) as Sprite;
				break;
			case 2:
				character.sprite2D = CharacterSprite[2];
				bullet_level = CharacterData3.bullet_level;
				bullet.sprite2D = Resources.Load("weapon/03_0"+bullet_level,typeof(Sprite)) as Sprite;
				break;
			default:
				break;
		}
		// Resizes the widget to the loaded sprite's native size.
		bullet.MakePixelPerfect();
		bulletLevelLab.text = bullet_level.ToString();
		initPet(UserData.left_pet,leftpet);
		initPet(UserData.right_pet,rightpet);
		coinLabel.text = UserData.coin_num.ToString();
	}
	
	private void initBestList(){
		// Labels 0 to 8 map to fixed best-value fields in this order, so bestList needs at least
		// nine entries.
		bestList[0].text = GamedataManager.instance.getBestValue().BestDistance.ToString();
		bestList[1].text = GamedataManager.instance.getBestValue().BestScore.ToString();
		bestList[2].text = GamedataManager.instance.getBestValue().BestGoldRecord.ToString();
		bestList[3].text = GamedataManager.instance.getBestValue().GamePlayCount.ToString();
		bestList[4].text = GamedataManager.instance.getBestValue().TotalDistance.ToString();
		bestList[5].text = GamedataManager.instance.getBestValue().TotalGoldGained.ToString();
		bestList[6].text = GamedataManager.instance.getBestValue().EliminatedMonsters.ToString();
		bestList[7].text = GamedataManager.instance.getBestValue().TotalGoldConsumption.ToString();
		bestList[8].text = GamedataManager.instance.getBestValue().GetNumberPet.ToString();
	}
	
	/// <summary>
	/// A negative index marks an empty slot and clears the sprite; otherwise it loads
	/// pet/selectpet_ plus the index, e.g. pet 4 loads pet/selectpet_4.
	/// </summary>
	private void initPet(int pet,UI2DSprite sprite){
		if(pet < 0){
			sprite.sprite2D = null;
		}else{
			sprite.sprite2D = Resources.Load("pet/selectpet_"+pet,typeof(Sprite)) as Sprite;
		}
		sprite.MakePixelPerfect();
	}
	
	/// <summary>
	/// Sets the side both here and on the picker, so the picker lists this side's pets and
	/// confirmBuyNest fills this side.
	/// </summary>
	public void LeftPetButtonClick(){
		isleft = true;
		selectpet.isLeft = true;
		ShowPetSelect(UserData.left_pet);
		SoundManager.instance.playButton();
	}
	
	public void RightPetButtonClick(){
		isleft = false;
		selectpet.isLeft = false;
		ShowPetSelect(UserData.right_pet);
		SoundManager.instance.playButton();
	}
	
	/// <summary>
	/// An empty slot (negative index) opens the buy-slot dialog; a filled slot opens the picker.
	/// </summary>
	public void ShowPetSelect(int pet){
		if(pet < 0){
			addPetNest.SetActive(true);
		}else{
			SelectPet.SetActive(true);
		}
	}
	
	public void confirmBuyNest(){
		
		// Needs at least 20000 coins: exactly 20000 passes and leaves 0, while 19999 plays the
		// no-coin fade instead.
		if(UserData.coin_num - 20000 >= 0){
			
			if(isleft){
				// The new slot is filled with pet 0 on the chosen side, and pet 0 is added to
				// that side's list.
				UserData.left_pet = 0;
				UserData.leftpetlist.Add(0);
				UserData.Set_leftpetlist();
			}else{
				UserData.right_pet = 0;
				UserData.rightpetlist.Add(0);
				UserData.Set_rightpetlist();
			}
			
			// Coins are taken after the pet list change, so one Save stores both.
			UserData.coin_num = UserData.coin_num - 20000;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			
			// Hides the dialog, then redraws only the slot that changed.
			closeAddPetNest();
			if(isleft){
				initPet(UserData.left_pet,leftpet);
			}else{
				initPet(UserData.right_pet,rightpet);
			}

		}else{
			StartCoroutine(NoCoinAnim());
		}
		SoundManager.instance.playButton();
	}
	
	public void closeAddPetNest(){
		SoundManager.instance.playButton();
		addPetNest.SetActive(false);

	}
	
	public void closePetSelect(){
		SoundManager.instance.playButton();
		SelectPet.SetActive(false);

	}
	
	private void refreshPets(){
		initPet(UserData.left_pet,leftpet);
		initPet(UserData.right_pet,rightpet);
	}
	
	/// <summary>
	/// Fades NoCoin in over 1 second, waits 1 second, then fades it out over 1 second.
	/// </summary>
	IEnumerator NoCoinAnim(){
		TweenAlpha.Begin(NoCoin,1f,1f,0);
		yield return new WaitForSeconds(1);
		TweenAlpha.Begin(NoCoin,1f,0,0);
	}
}

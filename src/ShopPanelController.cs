/*
 * Runs the shop panel: one item is selected at a time, its description and price are shown, and
 * purchaseClick charges the shown price and grants the item. Index 0 upgrades the current
 * character's weapon, up to level 35, at 300 plus 100 for each level above 1; other indexes take
 * fixed prices from item_price. Each successful purchase adds the price to TotalGoldConsumption
 * and saves user and best-value data. initData then redraws coins and counts and puts the
 * selection back on item 0. Index 6 starts a reward box that cycles item images until
 * ConfirmReward stops it and grants the item shown. Index 8 counts one pet and opens
 * RandomPetPanel.
 */
using UnityEngine;

public class ShopPanelController : MonoBehaviour {
	
	public UILabel totalCoin;
	public Transform frame;
	public Transform[] items;
	public GameObject[] descriptions;
	public UI2DSprite bulletSprite;
	public UILabel[] countLabels;
	public UILabel itemPriceLabel;
	public GameObject RandomPetPanel;
	public Texture[] itemsTexture;
	public GameObject RewardBox;
	public UITexture RewardBoxItem;
	/// <summary>
	/// Position in itemsTexture shown in the reward box; ConfirmReward maps it to an item.
	/// </summary>
	private int currentRewardIndex;
	/// <summary>
	/// Blocks a second ConfirmReward until HideRewardBox runs.
	/// </summary>
	private bool Confirm;
	
	/// <summary>
	/// Prices by item index; entry 0 is only the base of the weapon upgrade price.
	/// </summary>
	private int[] item_price = {300,300,500,1200,600,1000,700,1500,8000,500};
	
	private GameDataEditor.GDEUserData userdata;
	private GameDataEditor.GDECharacterData characterdata1;
	private GameDataEditor.GDECharacterData characterdata2;
	private GameDataEditor.GDECharacterData characterdata3;
	private int bullet_level;
	
	/// <summary>
	/// Item index purchaseClick acts on, set by ItemButtonClick and reset to 0 by initData.
	/// </summary>
	private int current_index;
	private GameDataEditor.GDEBestValueData bestvalue;
	
	void OnEnable(){
		initData();
	}
	
	void OnDisable(){
		current_index = 0;
	}
	
	
	private void initData(){
		totalCoin.text = UserData.coin_num.ToString();
		frame.position = items[0].position;
		// Matches the frame and description placed on item 0 here.
		current_index = 0;
		for(int i = 0 ; i<descriptions.Length ; i++){
			if(i == 0){
				descriptions[i].SetActive(true);
			}else{
				descriptions[i].SetActive(false);
			}
		}
		
		initItemCount();
	}
	
	private void initItemCount(){
		switch(UserData.current_character){
		case 0:
			bullet_level = CharacterData1.bullet_level;
			bulletSprite.sprite2D = Resources.Load("weapon/01_0"+bullet_level,typeof(Sprite)) as Sprite;
			break;
		case 1:
			bullet_level = CharacterData2.bullet_level;
			bulletSprite.sprite2D = Resources.Load("weapon/02_0"+bullet_level,typeof(Sprite)) as Sprite;
			break;
		case 2:
			bullet_level = CharacterData3.bullet_level;
			bulletSprite.sprite2D = Resources.Load("weapon/03_0"+bullet_level,typeof(Sprite)) as Sprite;
			break;
		default:
			break;
		}
		
		// The upgrade price grows by 100 per level: level 1 costs 300, level 5 costs 300 + 4 * 100
		// = 700.
		itemPriceLabel.text = (item_price[0]+(bullet_level-1)*100).ToString();
		
		bulletSprite.MakePixelPerfect();
		// Labels 0 to 7 show the weapon level and then item stocks, in an order separate from
		// item_price's indexes.
		countLabels[0].text = bullet_level.ToString();
		countLabels[1].text = UserData.item_rocket.ToString();
		countLabels[2].text = UserData.item_sprint1500.ToString();
		countLabels[3].text = UserData.item_sprint3000.ToString();
		countLabels[4].text = UserData.item_clock.ToString();
		countLabels[5].text = UserData.item_bat.ToString();
		countLabels[6].text = UserData.item_partner.ToString();
		countLabels[7].text = UserData.item_petfood.ToString();
	}
	
	/// <summary>
	/// Button names must parse as the item index; only indexes below both items.Length and
	/// descriptions.Length move the frame and set the price.
	/// </summary>
	public void ItemButtonClick(GameObject go){
		int index = int.Parse(go.name);
		current_index = index;
		for(int i = 0 ; i<items.Length ;i++){
			if(i < descriptions.Length ){
				if(i == index){
					descriptions[i].SetActive(true);
					if(i == 0){
						itemPriceLabel.text = (item_price[0]+(bullet_level-1)*100).ToString();
					}else{
						itemPriceLabel.text = item_price[i].ToString();
					}
					
					frame.position = items[i].position;
				}else{
					descriptions[i].SetActive(false);	
				}
			}
			
		}
		
		SoundManager.instance.playButton();
	}
	
	public void purchaseClick(){
		// The price is read back from the label, so it is whatever price the label last showed.
		int price = int.Parse(itemPriceLabel.text);
		
		switch(current_index){
			case 0:
				if(UserData.current_character == 0){
					// Level 35 is the cap: a character at 34 can still buy one more level, which
					// also adds one to WeaponlevelFull. A failed check returns before the button
					// sound.
					if(CharacterData1.bullet_level < 35 && GamedataManager.instance.checkCoinIsEnough(price)){
						if(CharacterData1.bullet_level == 34){
							BestValue.WeaponlevelFull += 1;
						}
						CharacterData1.bullet_level += 1;
						UserData.coin_num -= price;
						BestValue.TotalGoldConsumption += price;
						GameDataEditor.GDEDataManager.UpdateItem(BestValue);
						GameDataEditor.GDEDataManager.UpdateItem(UserData);
						GameDataEditor.GDEDataManager.Save();
					}else{
						return;
					}
				}else if(UserData.current_character == 1){
					if(CharacterData2.bullet_level < 35 && GamedataManager.instance.checkCoinIsEnough(price)){
						if(CharacterData2.bullet_level == 34){
							BestValue.WeaponlevelFull += 1;
						}
						CharacterData2.bullet_level += 1;
						UserData.coin_num -= price;
						BestValue.TotalGoldConsumption += price;
						GameDataEditor.GDEDataManager.UpdateItem(BestValue);
						GameDataEditor.GDEDataManager.UpdateItem(UserData);
						GameDataEditor.GDEDataManager.Save();
					}else{
						return;
					}
				}else if(UserData.current_character == 2){
					if(CharacterData3.bullet_level < 35 && GamedataManager.instance.checkCoinIsEnough(price)){
						if(CharacterData3.bullet_level == 34){
							BestValue.WeaponlevelFull += 1;
						}
						CharacterData3.bullet_level += 1;
						UserData.coin_num -= price;
						BestValue.TotalGoldConsumption += price;
						GameDataEditor.GDEDataManager.UpdateItem(BestValue);
						GameDataEditor.GDEDataManager.UpdateItem(UserData);
						GameDataEditor.GDEDataManager.Save();
					}else{
						return;
					}
				}
				// Redraws with the new level, so the next upgrade's higher price is shown.
				initData();
				break;
			case 1:

			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_rocket += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				// initData runs even when coins are short, so the selection returns to item 0
				// either way.
				initData();
				break;
			case 2:

			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_sprint1500 += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				initData();
				break;
			case 3:

			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_sprint3000 += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				initData();
				break;
			case 4:
			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_clock += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				initData();
				break;
			case 5:

			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_bat += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				initData();
				break;
			case 6:

				if(GamedataManager.instance.checkCoinIsEnough(price)){
					RewardBox.SetActive(true);
					// Cycling starts after 0.3 s and advances every 0.15 s; coins are taken before
					// the reward is known.
					InvokeRepeating("RewardBoxSet",0.3f,0.15f);
					UserData.coin_num -= price;
					BestValue.TotalGoldConsumption += price;
					GameDataEditor.GDEDataManager.UpdateItem(BestValue);
					GameDataEditor.GDEDataManager.UpdateItem(UserData);
					GameDataEditor.GDEDataManager.Save();
					// Clears the guard so ConfirmReward can settle this box.
					Confirm = false;
				}
				initData();
				break;
			case 7:

			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_partner += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				initData();
				break;
			case 8:
			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				BestValue.GetNumberPet += 1;
					GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
				// No pet is granted here; only the coins and the GetNumberPet count change before
				// RandomPetPanel opens.
				RandomPetPanel.SetActive(true);
			}
				initData();
				break;
			case 9:

			if(GamedataManager.instance.checkCoinIsEnough(price)){
				UserData.item_petfood += 1;
				UserData.coin_num -= price;
				BestValue.TotalGoldConsumption += price;
				GameDataEditor.GDEDataManager.UpdateItem(BestValue);
				GameDataEditor.GDEDataManager.UpdateItem(UserData);
				GameDataEditor.GDEDataManager.Save();
			}
				initData();
				break;
			default:
				break;
		}
		SoundManager.instance.playButton();
	}
	
	/// <summary>
	/// Wraps to 0 after the last texture: with 7 textures, index 6 steps to 0.
	/// </summary>
	private void RewardBoxSet(){
		
		currentRewardIndex++;
		if(currentRewardIndex == itemsTexture.Length)
			currentRewardIndex = 0;
		RewardBoxItem.mainTexture = itemsTexture[currentRewardIndex];
	}
	
	/// <summary>
	/// Stops the cycle and grants by the index shown at that moment: 0 rocket, 1 sprint1500, 2
	/// sprint3000, 3 clock, 4 bat, 5 partner, 6 pet food; other indexes grant nothing. The box
	/// hides 1.5 s later.
	/// </summary>
	public void ConfirmReward(){
		if(Confirm)return;
		Confirm = true;
		CancelInvoke("RewardBoxSet");
		switch(currentRewardIndex){
		case 0:
			UserData.item_rocket += 1;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		case 1:
			UserData.item_sprint1500 += 1;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		case 2:
			UserData.item_sprint3000 += 1;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		case 3:
			UserData.item_clock += 1;
            GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		case 4:
			UserData.item_bat += 1;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		case 5:
			UserData.item_partner += 1;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		case 6:
			UserData.item_petfood += 1;
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			break;
		default:
			break;
		}
		initData();
		Invoke("HideRewardBox",1.5f);
	}
	
	/// <summary>
	/// Lets ConfirmReward run for the next box.
	/// </summary>
	void HideRewardBox(){
		Confirm = false;
		RewardBox.SetActive(false);
	}
	
	/// <summary>
	/// These getters fetch each record on first use and keep it for the component's life.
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

	private GameDataEditor.GDEBestValueData BestValue {
		get{
			if(bestvalue == null ){
				bestvalue = GamedataManager.instance.getBestValue();
			}
			return bestvalue;
		}
	}

}

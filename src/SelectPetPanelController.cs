/*
 * The caller sets the side before enabling the panel, and both lists come lazily from the cached
 * user data. Button i shows list entry i, and an entry equal to either pet now in a slot is left
 * blank, which also makes it unselectable. The choice waits in currentSelect, -1 meaning none,
 * until selectComplete saves it or deletePet removes that entry and rewrites the side's list
 * through Set_leftpetlist or Set_rightpetlist.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pet picker for one side: lists the owned pets for that side, lets the player pick one for the
/// slot, and raises Refresh after saving the choice.
/// </summary>
public class SelectPetPanelController : MonoBehaviour {
	
	public UI2DSprite[] pets;
	public bool isLeft = true;
	public Transform frame;
	public delegate void refreshPet();
	/// <summary>
	/// Static, so listeners get it from any picker instance; ProfilePanelController subscribes
	/// while enabled.
	/// </summary>
	public static event refreshPet Refresh;
	
	private GameDataEditor.GDEUserData userdata;
	private List<int> leftPet;
	private List<int> rightPet;
	
	/// <summary>
	/// Index of the highlighted entry in the side's pet list, or -1 for none; reset on every enable
	/// and disable.
	/// </summary>
	private int currentSelect = -1;
	
	List<int> LeftPet{
		get{
			
			if(leftPet == null ){
				leftPet = UserData.leftpetlist;
			}
			
			return leftPet;
		}
	}
	
	List<int> RightPet{
		get{
			
			if(rightPet == null ){
				rightPet = UserData.rightpetlist;
			}
			
			return rightPet;
		}
	}

	private GameDataEditor.GDEUserData UserData {
		get {
			if(userdata == null ){
				userdata = GamedataManager.instance.getUserData();
			}
			return userdata;
		}
	}
	
	void OnEnable(){
		currentSelect = -1;
		initData();
	}
	
	void OnDisable(){
		currentSelect = -1;
	}
	
	private void initData(){
		
		if(isLeft ){
			initPet(LeftPet);
		}else{
			initPet(RightPet);
		}
	}
	
	/// <summary>
	/// Every button is cleared first, so buttons past the list's end stay empty. Example: list
	/// [2,5,7] with pet 5 in the left slot fills buttons 0 and 2 and leaves button 1 blank.
	/// </summary>
	private void initPet(List<int> petlist){
		for(int i = 0 ;i<pets.Length ; i++){
			pets[i].sprite2D = null;
			if(i < petlist.Count ){
				Debug.Log("left_pet:"+UserData.left_pet+", right_pet:"+UserData.right_pet+", petlist ["+i+"]:"+petlist[i]);
				if(UserData.left_pet == petlist [i] || UserData.right_pet == petlist[i]){
					continue;
				}
				pets[i].sprite2D = Resources.Load("pet/selectpet_"+petlist[i],typeof(Sprite)) as Sprite;
			}
		}
	}
	
	/// <summary>
	/// Button names must be their integer index; blank buttons are ignored, so pets already in a
	/// slot cannot be picked.
	/// </summary>
	public void petsButtonClick(GameObject go){
		int index = int.Parse(go.name);
		if(pets[index].sprite2D == null){
			return;
		}
		frame.position = go.transform.position;
		currentSelect = index;
		frame.gameObject.SetActive(true);
		
		SoundManager.instance.playButton();
		
	}
	
	public void selectComplete(){
		
		
		// With no choice the panel just closes and nothing is saved.
		if(currentSelect >= 0 ){
			if(isLeft ){
				UserData.left_pet = LeftPet [currentSelect];
			}else{
				UserData.right_pet = RightPet [currentSelect];
			}
			
			GameDataEditor.GDEDataManager.UpdateItem(UserData);
			GameDataEditor.GDEDataManager.Save();
			
			if(Refresh != null ){
				Refresh();
			}
		}
		
		// Closing runs OnDisable, which resets currentSelect.
		gameObject.SetActive(false);
		foreach(UI2DSprite sprite in pets){
			sprite.sprite2D = null;
		}
		
		SoundManager.instance.playButton();
	}
	
	/// <summary>
	/// Removing an entry moves later ones down one place, so initData redraws every button
	/// afterwards.
	/// </summary>
	public void deletePet(){
		if(currentSelect < 0){
			return;
		}
		if(isLeft ){
			pets[currentSelect].sprite2D = null;
			LeftPet.RemoveAt(currentSelect);
			UserData.Set_leftpetlist();
		}else{
			pets[currentSelect].sprite2D = null;
			RightPet.RemoveAt(currentSelect);
			UserData.Set_rightpetlist();
		}
		GameDataEditor.GDEDataManager.UpdateItem(UserData);
		GameDataEditor.GDEDataManager.Save();
		
		frame.gameObject.SetActive(false);
		currentSelect = -1;
		initData();
	}
}

/*
 * Cycles the pet sprites every 0.1 seconds while enabled. The first stopRandom call fixes the
 * shown pet, adds its 1-based id to both pet lists and saves the user data. A second call hides
 * the panel.
 */
using UnityEngine;
using System.Collections;
using GameDataEditor;

public class PetRandom : MonoBehaviour {
	
	public Sprite[] Pets;
	
	public UI2DSprite petSprite;
	
	private int index;
	
	private GDEUserData userdata;
	
	public bool isStart=true;
	
	public WaitForSeconds wait=new WaitForSeconds(0.1f);
	
	void OnEnable(){
		isStart=true;
		StartCoroutine(StartRandom());
	}
	
	IEnumerator StartRandom() {
		for (int i = 0; i < Pets.Length; i++) {
			Debug.Log("i:"+i);
			index=i;
			petSprite.sprite2D=Pets[i];
			yield return wait;
			if (i == Pets.Length-1) {
				// Setting i to -1 makes the increment restart the loop at 0.
				i = -1;
			}
			if (!isStart) {
				yield break;
			}
		}
	}
	
	public void stopRandom(){
		if(isStart){
			isStart=false;
			// index still matches the sprite on screen, because the coroutine checks isStart only
			// after its wait.
			if(!UserData.leftpetlist.Contains(index+1)){
				UserData.leftpetlist.Add(index+1);
			}
			if(!UserData.rightpetlist.Contains(index+1)){
				UserData.rightpetlist.Add(index+1);
			}
			UserData.Set_leftpetlist();
			UserData.Set_rightpetlist();
			GDEDataManager.UpdateItem(UserData, false);
			GDEDataManager.Save();
			Debug.Log("index:"+index);
		}else{
			gameObject.SetActive(false);
		}

	}
	
	private GDEUserData UserData{
		get {
			if(userdata==null){
				userdata=GamedataManager.instance.getUserData();
			}
			return userdata;
		}
	}
}

/*
 * Fills in the game-over panel each time it is enabled. It shows the chosen character's sprite,
 * the run's distance (moveDis / 10), score and gold from GamedataManager, both pet sprites and the
 * coin balance. User data is fetched once and cached, but its fields are read again on every
 * enable.
 */
using UnityEngine;
using GameDataEditor;
using DG.Tweening;

public class GameOverPanel : MonoBehaviour {
	public UI2DSprite character;
	public Sprite[] CharacterSprite;
	public UILabel distance;
	public UILabel score;
	public UILabel Gold;
	public UI2DSprite leftPet;
	public UI2DSprite rightPet;
	public UILabel coinnumlabel;
	private GDEUserData userdata;
	private GDECharacterData characterdata1;
	private GDECharacterData characterdata2;
	private GDECharacterData characterdata3;

	void OnEnable () {
		initData();
	}
	
	void OnDisable () {
		
	}

	private void initData(){
		// A value outside 0..2 keeps the sprite left from the previous showing.
		switch (UserData.current_character) {
		case 0:
			character.sprite2D = CharacterSprite[0];
			break;
		case 1:
			character.sprite2D = CharacterSprite[1];
			break;
		case 2:
			character.sprite2D = CharacterSprite[2];
			break;
		default:
			break;
		}
		distance.text = (GamedataManager.instance.moveDis / 10).ToString();
		score.text = GamedataManager.instance.numScore.ToString();
		Gold.text = GamedataManager.instance.coinCount.ToString();
		initPet(this.UserData.left_pet, leftPet);
		initPet(this.UserData.right_pet, rightPet);
		coinnumlabel.text = UserData.coin_num.ToString();
	}

	private void initPet(int pet, UI2DSprite sprite){
		// Negative values clear the sprite. Any other value, including 0, loads pet/selectpet_<n>
		// from Resources, and the as cast gives null if the result is not a Sprite.
		if(pet < 0)
			sprite.sprite2D = null;
		else{
			sprite.sprite2D = Resources.Load("pet/selectpet_" + pet, typeof(Sprite)) as Sprite;
		}
		sprite.MakePixelPerfect();
	}

	private GameDataEditor.GDEUserData UserData{
		get{
			if(userdata == null)
				userdata = GamedataManager.instance.getUserData();
			return userdata;
		}
	}

	private GameDataEditor.GDECharacterData CharacterData1{
		get{
			if(characterdata1 == null)
				characterdata1 = GamedataManager.instance.getCharacter1();
			return characterdata1;
		}
	}

	private GameDataEditor.GDECharacterData CharacterData2{
		get{
			if(characterdata2 == null)
				characterdata2 = GamedataManager.instance.getCharacter2();
			return characterdata2;
		}
	}

	private GameDataEditor.GDECharacterData CharacterData3{
		get{
			if(characterdata3 == null)
				characterdata3 = GamedataManager.instance.getCharacter3();
			return characterdata3;
		}
	}
}

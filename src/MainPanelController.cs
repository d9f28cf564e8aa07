/*
 * On each enable, starts the menu music and sets the music and sound toggles from the stored user
 * settings.
 */
using UnityEngine;
using PathologicalGames;

public class MainPanelController : MonoBehaviour {
	
	public GameController gameController;

	void OnEnable(){
		SoundManager.instance.playUIMusic();
		gameController.music.value=GamedataManager.instance.getUserData().music;
		gameController.sound.value=GamedataManager.instance.getUserData().sound;
	}
	
}

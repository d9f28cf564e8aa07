/*
 * Starts the fight music whenever the game panel is enabled.
 */
using UnityEngine;

public class GamePanelController : MonoBehaviour {
	void OnEnable () {
		SoundManager.instance.playFightMusic();
	}
}

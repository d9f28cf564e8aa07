/*
 * Runs the panel of other listed apps: a centred page lights its matching dot toggle, and buttons
 * open Android store pages through a view intent started from Unity's current activity. These
 * calls only work on Android, where AndroidJavaClass reaches Java.
 */
using UnityEngine;

public class MorePanelController : MonoBehaviour {

	public UICenterOnChild MoreUICenter;

	public ToggleScripte[] dotToggles;
	
	public GameObject MorePanel;



	// Use this for initialization
	void Start () {
		MoreUICenter.onCenter = onDotCenter;
	}

	private void onDotCenter(GameObject centerObject){
		// Centred children are named by 1-based page number, so each name must parse as an
		// integer; page 2 turns on dotToggles[1] and turns off the rest.
		int index=int.Parse(centerObject.name);
		for(int i=0;i<dotToggles.Length;i++){
			if(i==index-1){
				dotToggles[i].ClickToggleButtonStates(ToggleStates.ON);
			}else{
				dotToggles[i].ClickToggleButtonStates(ToggleStates.OFF);
			}
		}
	}

	public void OpenMorePanel(){
		MorePanel.SetActive(true);
	}
	
	public void closeMorePanel(){
		MorePanel.SetActive(false);
	}

	public void RateMe(){
		openMarket(Application.identifier);
	}

	public void clickPanelContent(string name){
		// Names 1 to 10 each open one listing; any other number does nothing and a non-number
		// throws.
		switch(int.Parse(name)){
			case 1:openMarket("com.forest.bubble");break;
			case 2:openMarket("com.forestfruit.crush");break;
			case 3:openMarket("com.pixel.city.attack");break;	
			case 4:openMarket("com.space.starfighter3001free");break;	
			case 5:openMarket("com.space.pixelshooter");break;
			case 6:openMarket("com.game.defense.war");break;
			case 7:openMarket("com.ultimate.towerdefense");break;
			case 8:openMarket("com.lesure.pixel.zombiewar");break;
			case 9:openMarket("com.zombie.hammer");break;
			case 10:openMarket("com.torvatra.game.thunderfighter2048");break;

		}
	}

	public void openMarket(string package){
		AndroidJavaClass aj_Uri = new AndroidJavaClass("android.net.Uri");
		// Builds the store details URI from the package name and parses it into an Android Uri for
		// the intent.
		AndroidJavaObject aj_Url = aj_Uri.CallStatic<AndroidJavaObject>("parse",
		                                                                new object[]
		                                                                { "market://details?id=" + package });
		AndroidJavaClass aj_intent = new AndroidJavaClass("android.content.Intent");
		string aj_Action = aj_intent.GetStatic<string>("ACTION_VIEW");
		
		AndroidJavaObject aj_IntentObject = new AndroidJavaObject("android.content.Intent", new object[]
		                                                          { aj_Action, aj_Url });
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("startActivity", aj_IntentObject);
	}
}

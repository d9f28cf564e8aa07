/*
 * Drives the player object each frame. It drags the object sideways while the mouse button or
 * first touch is held. On release it reads a vertical swipe to spend a stored rocket or clock
 * item. It shows a new-best effect once the run distance passes the stored record. Shared flags on
 * GamedataManager.instance gate all of this: isLose stops Update, isRocket and isRush make hits
 * harmless, and isSlow and isRush block the clock. Timed Invoke calls clear the rocket and slow
 * flags, and the AnimalEvent.animend handler, held only while enabled, hides the new-best effect.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public Rigidbody playerRigibody;
	/// <summary>
	/// Clamp range for x: ControllerMove pins x to xMin or xMax when a step would pass them.
	/// </summary>
	public Boundary boundary;
	/// <summary>
	/// Gain on the drag gap: each frame moves x by offset.x * speed * Time.deltaTime.
	/// </summary>
	public float speed;
	/// <summary>
	/// Only colliders with this tag can end the run in TriggerEnter.
	/// </summary>
	public string matchingTag;
	public GameObject newbesteffect;
	public GameObject RocketEffect;
	
	private Vector3 touchPos;
	/// <summary>
	/// Screen position where the current press began; on release its y is compared with the
	/// pointer's to detect a swipe.
	/// </summary>
	private Vector3 touchPosStart;
	private Vector3 playerScreenPoint;
	private Touch myTouch;
	private Transform _Trans;
	/// <summary>
	/// World gap between pointer and player at the start of a press, so the player moves relative
	/// to where it was grabbed instead of jumping under the pointer.
	/// </summary>
	private Vector3 firstPressPosition;
	private Vector3 finallyPosition = Vector3.zero;
	private Vector3 target;
	private Vector3 offset;
	/// <summary>
	/// True until ControllerMove records firstPressPosition for the current press; set back to true
	/// on release.
	/// </summary>
	private bool isFirstPress = true;
	private Vector3 offsetmovement = Vector3.zero;
	private GameController gamecontroller;
	private GameDataEditor.GDEUserData userdata;
	private int bestdis;
	/// <summary>
	/// Limits the new-best effect and sound to one play per enable.
	/// </summary>
	private bool isShow;
	private GameDataEditor.GDEBestValueData bestvalue;
	
	// Use this for initialization
	void Start () {
		// The GameController is found on the main camera's object; it is used for item counts and
		// for Lose.
		gamecontroller = Camera.main.transform.GetComponent<GameController>();
		userdata = GamedataManager.instance.getUserData();
	}
	
	void OnEnable(){
		
		isShow = false;
		// Read at each enable, so a record set during this run does not raise the threshold for
		// the new-best check until the next run.
		bestdis = GamedataManager.instance.getBestValue().BestDistance;
		AnimalEvent.animend += hideNewBestEffect;
	}
	
	void OnDisable(){
		AnimalEvent.animend -= hideNewBestEffect;
	}
	
	/// <summary>
	/// Fetched on first use and cached; the touch release path adds to its TotalUseProp count
	/// through it.
	/// </summary>
	GameDataEditor.GDEBestValueData BestValue{
		get{
			if(bestvalue == null ){
				bestvalue = GamedataManager.instance.getBestValue();
			}
			return bestvalue;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the run is lost, no movement, item use or record check runs.
		if(GamedataManager.instance.isLose ){
			return;
		}
		
		touchPos = Vector3.zero;
		// The player's screen depth becomes the z of every pointer point, so ScreenToWorldPoint
		// maps them onto the player's depth plane.
		playerScreenPoint = Camera.main.WorldToScreenPoint (Trans.position);
		
		// Mouse input is checked first, and touch is read only when the mouse test fails; the
		// start point is saved on press for the swipe test.
		if(Input.mousePresent && Input.GetMouseButtonDown(0)){	
			touchPosStart.Set(Input.mousePosition.x,Input.mousePosition.y,playerScreenPoint.z);
		}else if(Input.touchCount > 0){
			if(Input.GetTouch (0).phase == TouchPhase.Began){
				touchPosStart.Set(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,playerScreenPoint.z);
			}
		}

		// Every frame the button or a touch is held, the player is moved toward the pointer.
		if(Input.mousePresent && Input.GetMouseButton(0)){
			touchPos.Set(Input.mousePosition.x,Input.mousePosition.y,playerScreenPoint.z);
			ControllerMove(touchPos);
		}else if(Input.touchCount > 0){
			myTouch = Input.GetTouch (0);
			touchPos.Set(myTouch.position.x,myTouch.position.y,playerScreenPoint.z);
			ControllerMove(touchPos);
		}

		// Release ends the drag and tests the swipe: more than 300 screen units up spends a rocket
		// unless one is active, e.g. start y 200 and end y 550 gives 350; more than 300 down
		// spends a clock unless slow or rush is on.
		if(Input.mousePresent && Input.GetMouseButtonUp(0)){
			firstPressPosition = Vector3.zero;
			isFirstPress = true;

			if(userdata.item_rocket > 0){
				float moveY = Input.mousePosition.y - touchPosStart.y;
				if(moveY > 300 && !GamedataManager.instance.isRocket){
					userdata.item_rocket -=1;
					GameDataEditor.GDEDataManager.UpdateItem(userdata);
					GameDataEditor.GDEDataManager.Save();
					gamecontroller.initItemNumber();
					// While isRocket is set, TriggerEnter ignores hits, until HideRocketEffect
					// clears it 2 seconds later.
					GamedataManager.instance.isRocket = true;
					RocketEffect.SetActive(true);
					Invoke("HideRocketEffect",2f);
				}
			}

			if(userdata.item_clock > 0){
				float moveY = Input.mousePosition.y - touchPosStart.y;
				if(moveY < -300 && !GamedataManager.instance.isSlow && !GamedataManager.instance.isRush){
					GamedataManager.instance.isSlow = true;
					userdata.item_clock -=1;
					GameDataEditor.GDEDataManager.UpdateItem(userdata);
					GameDataEditor.GDEDataManager.Save();
					gamecontroller.initItemNumber();
					// StopSlow clears isSlow after 3 seconds.
					Invoke ("StopSlow",3f);
				}
			}
		}else if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				firstPressPosition = Vector3.zero;
				isFirstPress = true;

				if(userdata.item_rocket > 0){
					float moveY = Input.GetTouch(0).position.y - touchPosStart.y;
					if(moveY > 300 && !GamedataManager.instance.isRocket){
						BestValue.TotalUseProp++;
						GameDataEditor.GDEDataManager.UpdateItem(BestValue);
						userdata.item_rocket -=1;
						GameDataEditor.GDEDataManager.UpdateItem(userdata);
						GameDataEditor.GDEDataManager.Save();
						gamecontroller.initItemNumber();
						GamedataManager.instance.isRocket = true;
						RocketEffect.SetActive(true);
						Invoke("HideRocketEffect",2f);
					}
				}

				if(userdata.item_clock > 0){
					float moveY = Input.mousePosition.y - touchPosStart.y;
					if(moveY < -300 && !GamedataManager.instance.isSlow && !GamedataManager.instance.isRush){
						BestValue.TotalUseProp++;
						GameDataEditor.GDEDataManager.UpdateItem(BestValue);
						GamedataManager.instance.isSlow = true;
						userdata.item_clock -=1;
						GameDataEditor.GDEDataManager.UpdateItem(userdata);
						GameDataEditor.GDEDataManager.Save();
						gamecontroller.initItemNumber();
						Invoke ("StopSlow",3f);
					}
				}
			}
		}		
		
		// moveDis is divided by 10 before comparing with the stored best: with bestdis 120, a
		// moveDis of 1300 gives 130 and shows the effect.
		if(GamedataManager.instance.moveDis/10 > bestdis && !isShow ){			
			isShow = true;
			newbesteffect.SetActive(true);
			SoundManager.instance.playCongratulate();
		}
	}
	
	/// <summary>
	/// Starts the same 2-second rocket state as a swipe, but spends no item.
	/// </summary>
	public void showRocketEffect(){
		
		GamedataManager.instance.isRocket = true;
		RocketEffect.SetActive(true);
		Invoke("HideRocketEffect",2f);
	}
	
	private void hideNewBestEffect(){
		newbesteffect.SetActive(false);
	}
	
	/// <summary>
	/// Gets the pointer's world point at the player's height and moves only along x by the
	/// pointer-player gap less the grab offset. Example: grabbed 1 unit right, pointer now 3 right,
	/// offset.x is 2; at speed 10 and 0.02 s per frame the player moves 0.4 right, then is clamped.
	/// </summary>
	private void ControllerMove(Vector3 touchPos){
		
		target = Camera.main.ScreenToWorldPoint(touchPos);
		target.y = Trans.position.y;

		if(isFirstPress){			
			firstPressPosition = target - Trans.position;
			isFirstPress = false;
		}

		offset = target - Trans.position- firstPressPosition; 
		offsetmovement.Set(offset.x*speed*Time.deltaTime,0,0);
		finallyPosition = transform.position + offsetmovement;
		if(finallyPosition.x <= boundary.xMin)
				finallyPosition.x =	boundary.xMin;
		else if(finallyPosition.x >= boundary.xMax)
			finallyPosition.x =	boundary.xMax;
		
		transform.position = finallyPosition;
	}
	
	private void HideRocketEffect(){
		RocketEffect.SetActive(false);
		GamedataManager.instance.isRocket = false;
	}

	private void StopSlow(){
		GamedataManager.instance.isSlow = false;
	}
	
	/// <summary>
	/// Caches the transform on first access.
	/// </summary>
	private Transform Trans {
		
		get
		{
			if(_Trans == null )
			{
				_Trans = this.transform;
			}
			return _Trans;
		}
	}

	/// <summary>
	/// During rush every trigger is ignored before the tag is even checked.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if(GamedataManager.instance.isRush){
			return ;
		}
		TriggerEnter(other);
	}
	
	/// <summary>
	/// Public so other code can send a collider through the same check; a tagged hit ends the run
	/// only when neither rocket nor rush is active.
	/// </summary>
	public void TriggerEnter(Collider other){
		
		if(!other.CompareTag(matchingTag))
			return;
		if(GamedataManager.instance.isRocket || GamedataManager.instance.isRush)
			return;
		gamecontroller.Lose ();
	}

}

/*
 * Runs the menus and the life of a run: a stack of UI panels, choosing and buying characters,
 * starting, pausing, retrying and quitting, the in-run item buttons and end-of-run statistics. Run
 * state lives in the GamedataManager singleton. This class resets that state, sets its rush flags
 * and reads distance, score and coins from it. Each change to user data or best values is written
 * back through GDEDataManager.UpdateItem followed by Save. On a loss, the revive items are offered
 * for five seconds before the game-over panel opens, unless an item cancels it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using GameDataEditor;
using DG.Tweening;

public class GameController : MonoBehaviour {

	public delegate void ResetEnemy();
	/// <summary>
	/// Raised by restartGame and quitGame so that listeners clear their per-run state. It is
	/// static, so subscribers must remove themselves when they are destroyed.
	/// </summary>
	public static event ResetEnemy resetenemy;

	#region UI
	[Header("UI")]
	public GameObject MainPanel;
	public GameObject OptionPanel;
	public GameObject GamePanel;
	public UILabel RocketNumber;
	public UILabel ClockNumber;
	public UIButton[] characters;
	public UI2DSprite[] characters_content;
	public GameObject[] buyCharacterButton;
	public GameObject[] Items;
	public Color SelectColor;
	public Color NotSelectColor;
	public GameObject NoCoin;
	public GameObject pausePanel;
	public GameObject GameOverPanel;
	public GameObject ShopPanel;
	public UIProgressBar OverRushProgress;
	public UIToggle sound;
	public UIToggle music;
	/// <summary>
	/// Stack of open panels, with the last entry on top; entry 0 is the main panel that Start
	/// pushes.
	/// </summary>
	[HideInInspector]public List<GameObject> UIPageList = new List<GameObject>();
	#endregion

	#region Logic
	[Header("Logic")]
	public Transform playerSpawner;
	public Transform LeftPetSpawner;
	public Transform RightPetSpawner;
	public Transform[] players;
	public Transform[] pets;
	public Vector3 CameraShakeStrenght;
	public float CameraShakeTime = 1.0f;
	public int CameraShakeVibrato = 1;
	public float CameraShakeRandomNess  = 1.0f;
	public bool CameraShakeFadeout = true;
	public GameObject RushBoundry;
	/// <summary>
	/// Seconds elapsed in the current over-rush, advanced in steps of 0.1 by OverRushEnd.
	/// </summary>
	private float OverRushTime;
	#endregion

	private SpawnPool pool;
	private GameDataEditor.GDEUserData userdata;
	private Transform playerTrans;
	private Transform leftPetTrans;
	private Transform rightPetTrans;
	private GameDataEditor.GDEBestValueData bestvalue;

	// Use this for initialization
	void Start () {
		// The main panel is pushed first so that BackToPreviousPanel and HomeButtonClick always
		// have a base to return to.
		ShowMainPanel();
		// The init calls below read userdata, so it must be loaded first.
		userdata = GamedataManager.instance.getUserData();
		initCharacterState();
		initCurrentCharacter();
		initItemNumber();
	}

	public void initItemNumber(){
		RocketNumber.text = userdata.item_rocket.ToString();
		ClockNumber.text = userdata.item_clock.ToString();
	}

	public void BackToPreviousPanel(){
		SoundManager.instance.playButton();
		// The last remaining panel is never popped, so the stack keeps its base.
		if(UIPageList.Count > 1){
			UIPageList[UIPageList.Count-1].SetActive(false);
			UIPageList.RemoveAt(UIPageList.Count-1);
			UIPageList[UIPageList.Count-1].SetActive(true);
		}
	}

	public void ShowMainPanel(){
		UIPageList.Add(this.MainPanel);
		UIPageList[UIPageList.Count-1].SetActive(true);
	}

	private void ShowItem(){
		// Items 0 and 1 are the 1500 and 3000 sprints; when both are owned they are shown 100
		// units to either side.
		if(userdata.item_sprint1500 > 0 && userdata.item_sprint3000 <= 0){
			Items[0].SetActive(true);
		}else if(userdata.item_sprint1500 > 0 && userdata.item_sprint3000 > 0){
			Items[0].SetActive(true);
			Items[0].transform.localPosition = Vector3.left * 100F;
			Items[1].SetActive(true);
			Items[1].transform.localPosition = Vector3.right * 100F;
		}else if(userdata.item_sprint1500 <= 0 && userdata.item_sprint3000 > 0){
			Items[1].SetActive(true);
		}

		// The sprint offer stays up for only two seconds.
		Invoke("HideItems", 2.0f);
	}

	private void HideItems(){
		for(int idx = 0; idx < Items.Length; ++idx){
			if(Items[idx].activeSelf)
				Items[idx].SetActive(false);
		}
	}

	/// <summary>
	/// Every case, including unknown names, ends by hiding the item buttons and counting one more
	/// prop use.
	/// </summary>
	public void ClickItemButton(string number){
		switch (number) {
		case "item_rocket":
			break;
		case "item_sprint1500":
			this.BestValue.SingleflightSprint++;
			GamedataManager.instance.isRush = true;
			GamedataManager.instance.isOverRush = false;
			// The target uses the same units as EnemyManager's dis. Example: moveDis 20000 gives
			// 2000 + 1500 = 3500, the point where EnemyManager ends the rush.
			GamedataManager.instance.RushDistance = GamedataManager.instance.moveDis / 10 + 1500;
			this.RushBoundry.SetActive(true);
			GameObject shockwave1500 = GamedataManager.instance.playerinstance.Find("ShockWave").gameObject;
			shockwave1500.SetActive(true);
			userdata.item_sprint1500--;
			GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
			GameDataEditor.GDEDataManager.Save ();
			SoundManager.instance.playinvincible();
			break;
		case "item_sprint3000":
			this.BestValue.SingleflightSprint++;
			GamedataManager.instance.isRush = true;
			GamedataManager.instance.isOverRush = false;
			GamedataManager.instance.RushDistance = GamedataManager.instance.moveDis / 10 + 3000;
			this.RushBoundry.SetActive(true);
			GameObject shockwave3000 = GamedataManager.instance.playerinstance.Find("ShockWave").gameObject;
			shockwave3000.SetActive(true);
			userdata.item_sprint3000--;
			GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
			GameDataEditor.GDEDataManager.Save ();
			SoundManager.instance.playinvincible();
			break;
		case "item_bat":
			// Revive: clears the loss and starts a five-second over-rush that OverRushEnd
			// finishes, then cancels the pending game-over panel.
			GamedataManager.instance.isLose = false;
			GamedataManager.instance.isRush = true;
			GamedataManager.instance.isOverRush = true;
			this.RushBoundry.SetActive(true);
			GameObject shockwave = GamedataManager.instance.playerinstance.Find("ShockWave").gameObject;
			shockwave.SetActive(true);
			userdata.item_bat--;
			GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
			GameDataEditor.GDEDataManager.Save ();
			this.OverRushTime = 0.0f;
			this.OverRushProgress.value = 0.0f;
			this.OverRushProgress.gameObject.SetActive(true);
			// Ticks every 0.1 s until the five seconds have passed.
			InvokeRepeating("OverRushEnd", 0.1f, 0.1f);
			CancelInvoke("showLosePanel");
			break;
		case "item_partner":
			CancelInvoke("showLosePanel");
			userdata.item_partner--;
			GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
			GameDataEditor.GDEDataManager.Save ();
			Vector3 pos = playerTrans.position;
			// Replaces the current character at the same position with another unlocked one.
			Pool.Despawn(playerTrans);
			// Only character 2's lock is checked. From 0 the swap goes to 1 if that is unlocked,
			// else to 2. From 1 it goes to 0 or 2, and from 2 it goes to 1 or 0.
			if(userdata.current_character == 0)
			{
				if(!GamedataManager.instance.getCharacter2().isLock){
					playerTrans = Pool.Spawn(players[1], pos, players[1].rotation);
					userdata.current_character = 1;
				}else{
					playerTrans = Pool.Spawn(players[2], pos, players[2].rotation);
					userdata.current_character = 2;
				}
				GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
				GameDataEditor.GDEDataManager.Save ();
			}else if(userdata.current_character == 1){
				if(!GamedataManager.instance.getCharacter2().isLock){
					playerTrans = Pool.Spawn(players[0], pos, players[0].rotation);
					userdata.current_character = 0;
				}else{
					playerTrans = Pool.Spawn(players[2], pos, players[2].rotation);
					userdata.current_character = 2;				
				}
				GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
				GameDataEditor.GDEDataManager.Save ();
			}else{
				if(GamedataManager.instance.getCharacter2().isLock){
					playerTrans = Pool.Spawn(players[0], pos, players[0].rotation);
					userdata.current_character = 0;
				}else{
					playerTrans = Pool.Spawn(players[1], pos, players[1].rotation);
					userdata.current_character = 1;				
				}
				GameDataEditor.GDEDataManager.UpdateItem (userdata, false);
				GameDataEditor.GDEDataManager.Save ();
			}
			// The shared reference must point at the new character, because rush code looks up its
			// ShockWave child through it.
			GamedataManager.instance.playerinstance = playerTrans;
			// Clears the screen: enemies with EnemyDefine take damage equal to their remaining
			// lifes, other tagged objects are despawned, and inactive ones are skipped.
			GameObject[] monsters = GameObject.FindGameObjectsWithTag("Enemy");
			for(int idx = 0; idx < monsters.Length; ++idx) {
				if(!monsters[idx].activeSelf)
					continue;
				EnemyDefine monster = monsters[idx].GetComponent<EnemyDefine>();
				if(monster){
					monster.TakeDamage(monster.lifes);
				}else{
					Pool.Despawn(monsters[idx].transform);
				}
			}
			GamedataManager.instance.isLose = false;
			break;
		default:
			break;
		}
		this.HideItems();
		this.BestValue.TotalUseProp++;
		GameDataEditor.GDEDataManager.UpdateItem(this.BestValue, false);
		GameDataEditor.GDEDataManager.Save();
	}

	/// <summary>
	/// Pushes a panel and hides the one that was on top.
	/// </summary>
	public void ShowNextPanel(GameObject go){
		UIPageList[UIPageList.Count-1].SetActive(false);
		UIPageList.Add(go);
		UIPageList[UIPageList.Count-1].SetActive(true);
		SoundManager.instance.playButton();
	}

	/// <summary>
	/// Pushes a panel without hiding the one underneath, so it shows as an overlay.
	/// </summary>
	public void ShowPanelOverride(GameObject go){
		SoundManager.instance.playButton();
		UIPageList.Add(go);
		UIPageList[UIPageList.Count-1].SetActive(true);
	}
	
	public void optionPanel(){
		SoundManager.instance.playButton();
		this.OptionPanel.SetActive(!this.OptionPanel.activeSelf);
	}

	public void closeOptionPanel(){
		SoundManager.instance.playButton();
		this.OptionPanel.SetActive(false);
	}

	private SpawnPool Pool{
		get{
			if(pool == null)
				pool = GamedataManager.instance.getPool();
			return pool;
		}
	}

	private void spawnPlayer(){
		// Any value outside 0..2 spawns nothing and leaves playerTrans as it was, and that old
		// value is still published as playerinstance.
		switch (userdata.current_character) {
			case 0:
				playerTrans = Pool.Spawn(players[0], playerSpawner.position, players[0].rotation);
				break;
			case 1:
				playerTrans = Pool.Spawn(players[1], playerSpawner.position, players[1].rotation);
				break;
			case 2:
				playerTrans = Pool.Spawn(players[2], playerSpawner.position, players[2].rotation);
				break;
			default:
				break;
		}
		GamedataManager.instance.playerinstance = playerTrans;
	}

	private void spawnPet(){
		// Pet values are 1-based and 0 or less means no pet; pet n uses pets[n-1].
		if(userdata.left_pet > 0)
			leftPetTrans = Pool.Spawn(pets[userdata.left_pet-1], LeftPetSpawner.position, pets[userdata.left_pet-1].rotation);
		if(userdata.right_pet > 0)
			rightPetTrans = Pool.Spawn(pets[userdata.right_pet-1], RightPetSpawner.position, pets[userdata.right_pet-1].rotation);
	}

	private void initCharacterState(){
		// Index 0 of characters and buyCharacterButton belongs to character 2, and index 1 to
		// character 3.
		if(GamedataManager.instance.getCharacter2().isLock){
			characters[0].isEnabled = false;
			buyCharacterButton[0].SetActive(true);
		}else{
			characters[0].isEnabled = true;
			buyCharacterButton[0].SetActive(false);
		}

		if(GamedataManager.instance.getCharacter3().isLock){
			characters[1].isEnabled = false;
			buyCharacterButton[1].SetActive(true);
		}else{
			characters[1].isEnabled = true;	
			buyCharacterButton[1].SetActive(false);
		}
	}

	private void initCurrentCharacter(){
		switch (userdata.current_character) {
		case 0:
			characters_content[0].color = this.SelectColor;
			characters_content[1].color = this.NotSelectColor;
			characters_content[2].color = this.NotSelectColor;
			break;
		case 1:
			characters_content[0].color = this.NotSelectColor;
			characters_content[1].color = this.SelectColor;
			characters_content[2].color = this.NotSelectColor;
			break;
		case 2:
			characters_content[0].color = this.NotSelectColor;
			characters_content[1].color = this.NotSelectColor;
			characters_content[2].color = this.SelectColor;
			break;
		default:
			break;
		}
	}

	public void chooseCurrentCharacter(GameObject go){
		// The object name is the 1-based character number, while current_character is stored
		// 0-based. A name that is not a number makes int.Parse throw.
		switch (int.Parse(go.name)) {
		case 1:
			userdata.current_character = 0;
			GameDataEditor.GDEDataManager.UpdateItem(userdata, false);
			GameDataEditor.GDEDataManager.Save();
			initCurrentCharacter();
			break;
		case 2:
			userdata.current_character = 1;
			GameDataEditor.GDEDataManager.UpdateItem(userdata, false);
			GameDataEditor.GDEDataManager.Save();
			initCurrentCharacter();
			break;
		case 3:
			userdata.current_character = 2;
			GameDataEditor.GDEDataManager.UpdateItem(userdata, false);
			GameDataEditor.GDEDataManager.Save();
			initCurrentCharacter();
			break;
		default:
			break;
		}
	}

	public void StartGame(){
		this.ShowNextPanel(this.GamePanel);
		// Counters are reset and the player spawned before isStart is set, which is what lets
		// EnemyManager.Update begin.
		GamedataManager.instance.numScore = 0;
		GamedataManager.instance.enemyDestroy = 0;
		GamedataManager.instance.moveDis = 0;
		GamedataManager.instance.coinCount = 0;
		this.initItemNumber();
		spawnPlayer();
		spawnPet();
		GamedataManager.instance.isStart = true;
		this.ShowItem();
	}

	public void pauseGame(){
		SoundManager.instance.playButton();
		// A timeScale of 0 stops motion and spawn timers driven by Time.deltaTime.
		Time.timeScale = 0;
		this.pausePanel.SetActive(true);
		SoundManager.instance.stopBullet();
	}

	public void resumeGame(){
		SoundManager.instance.playButton();
		Time.timeScale = 1;
		this.pausePanel.SetActive(false);
		SoundManager.instance.playBullet();
	}

	/// <summary>
	/// Unlike restartGame, this leaves isStart and isLose as they are and does not raise
	/// resetenemy.
	/// </summary>
	public void retry(){
		SoundManager.instance.playButton();
		Pool.DespawnAll();
		GamedataManager.instance.numScore = 0;
		GamedataManager.instance.enemyDestroy = 0;
		GamedataManager.instance.moveDis = 0;
		GamedataManager.instance.coinCount = 0;
		spawnPlayer();
		spawnPet();
		resumeGame();
	}
	/// <summary>
	/// Called from the game-over or shop panel. It resets the run, raises resetenemy, removes those
	/// panels from the stack and shows the game panel.
	/// </summary>
	public void restartGame(){
		SoundManager.instance.playButton();
		Pool.DespawnAll();
		GamedataManager.instance.numScore = 0;
		GamedataManager.instance.enemyDestroy = 0;
		GamedataManager.instance.moveDis = 0;
		GamedataManager.instance.coinCount = 0;
		GamedataManager.instance.isStart = true;
		GamedataManager.instance.isLose = false;
		spawnPlayer();
		spawnPet();
		if(resetenemy != null)
			resetenemy();
		this.GameOverPanel.SetActive(false);
		this.UIPageList.Remove(this.GameOverPanel);
		this.ShopPanel.SetActive(false);
		this.UIPageList.Remove(this.ShopPanel);
		this.GamePanel.SetActive(true);
	}
	public void quitGame(){
		SoundManager.instance.playButton();
		GamedataManager.instance.isStart = false;
		Pool.DespawnAll();
		GamedataManager.instance.numScore = 0;
		GamedataManager.instance.enemyDestroy = 0;
		GamedataManager.instance.moveDis = 0;
		GamedataManager.instance.coinCount = 0;
		// resumeGame puts timeScale back to 1 in case quit happens from pause. It also starts the
		// bullet sound, which is why stopBullet comes last.
		resumeGame();
		if(resetenemy != null)
			resetenemy();
		this.BackToPreviousPanel();
		SoundManager.instance.stopBullet();
	}

	public void BuyCharacter(GameObject go){
		// Only characters 2 and 3 can be bought. Coins are spent and the lock cleared only when
		// coin_num covers Unlockneed; otherwise the no-coin hint flashes.
		switch (int.Parse(go.name)) {
		case 2:
			int needNumber1 = GamedataManager.instance.getCharacter2().Unlockneed;
			if(userdata.coin_num >= needNumber1){
				userdata.coin_num -= needNumber1;
				GamedataManager.instance.getCharacter2().isLock = false;
				GameDataEditor.GDEDataManager.UpdateItem (GamedataManager.instance.getCharacter2(),false);
				GameDataEditor.GDEDataManager.UpdateItem (userdata,false);
				GameDataEditor.GDEDataManager.Save();
				initCharacterState();
			}else{
				StartCoroutine(NoCoinAnim());
			}
			break;
		case 3:
			int needNumber2 = GamedataManager.instance.getCharacter3().Unlockneed;
			if(userdata.coin_num >= needNumber2){
				userdata.coin_num -= needNumber2;
				GamedataManager.instance.getCharacter3().isLock = false;
				GameDataEditor.GDEDataManager.UpdateItem (GamedataManager.instance.getCharacter3(),false);
				GameDataEditor.GDEDataManager.UpdateItem (userdata,false);
				GameDataEditor.GDEDataManager.Save();
				initCharacterState();
			}else{
				StartCoroutine(NoCoinAnim());
			}
			break;
		default:
			break;
		}
	}
	
	private void OverRushEnd(){
		this.OverRushTime += 0.1f;
		// The bar counts down from 1 to 0 over five seconds; after 25 ticks it shows (5 - 2.5) / 5
		// = 0.5.
		this.OverRushProgress.value = (5.0f-OverRushTime) / 5.0f;

		// When the over-rush ends, the run is lost again and goes straight to the game-over panel.
		if(this.OverRushTime >= 5.0f)
		{
			CancelInvoke("OverRushEnd");
			this.OverRushProgress.gameObject.SetActive(false);
			this.RushBoundry.SetActive(false);
			GamedataManager.instance.isRush = false;
			GamedataManager.instance.isOverRush = false;
			GameObject shockwave = GamedataManager.instance.playerinstance.Find("ShockWave").gameObject;
			shockwave.SetActive(false);
			GamedataManager.instance.isRush = false;
			GamedataManager.instance.isLose = true;
			this.showLosePanel();
		}
	}

	public void Lose(){
		GamedataManager.instance.isLose = true;
		Camera.main.DOShakePosition(CameraShakeTime, CameraShakeStrenght, CameraShakeVibrato, CameraShakeRandomNess, CameraShakeFadeout);
		// Offers the bat (Items[2]) when owned, and the partner (Items[3]) when owned and
		// character 2 or 3 is unlocked; when both apply they are shown side by side.
		if(userdata.item_bat > 0 && userdata.item_partner <= 0){
			this.Items[2].SetActive(true);
		}else if (userdata.item_bat > 0 && userdata.item_partner > 0){
			if(GamedataManager.instance.getCharacter2().isLock && GamedataManager.instance.getCharacter3().isLock){
				this.Items[2].SetActive(true);
			}else{
				this.Items[2].SetActive(true);
				this.Items[2].transform.localPosition = Vector3.left * 100F;
				this.Items[3].SetActive(true);
				this.Items[3].transform.localPosition = Vector3.right * 100F;
			}
		}else if (userdata.item_bat <= 0 && userdata.item_partner > 0 && !(GamedataManager.instance.getCharacter2().isLock && GamedataManager.instance.getCharacter3().isLock)){
			this.Items[3].SetActive(true);
		}

		// The game-over panel opens after five seconds unless an item handler cancels this Invoke.
		Invoke("showLosePanel", 5.0f);

		// Distances are stored as moveDis / 10, the same unit EnemyManager uses.
		if(this.BestValue.BestDistance < GamedataManager.instance.moveDis / 10)
			this.BestValue.BestDistance = GamedataManager.instance.moveDis / 10;
		if(this.BestValue.BestScore < GamedataManager.instance.numScore)
			this.BestValue.BestScore = GamedataManager.instance.numScore;
		if(this.BestValue.BestGoldRecord < GamedataManager.instance.coinCount)
			this.BestValue.BestGoldRecord = GamedataManager.instance.coinCount;
		this.BestValue.GamePlayCount++;
		this.BestValue.TotalDistance += GamedataManager.instance.moveDis / 10;
		this.BestValue.TotalGoldGained += GamedataManager.instance.coinCount;
		this.BestValue.EliminatedMonsters += GamedataManager.instance.enemyDestroy;
		// The distance counts as single flight only when neither pet slot is set.
		if(userdata.left_pet < 1 && userdata.right_pet < 1)
			this.BestValue.singleflightDis += GamedataManager.instance.moveDis / 10;

		// The coins earned in the run are added to the balance here, when the run is lost.
		userdata.coin_num += GamedataManager.instance.coinCount;
		GameDataEditor.GDEDataManager.UpdateItem(userdata, false);
		GameDataEditor.GDEDataManager.UpdateItem(this.BestValue, false);
		GameDataEditor.GDEDataManager.Save();

		SoundManager.instance.playdead();
		SoundManager.instance.stopBullet();

	}

	public void showLosePanel(){
		HideItems();
		ShowNextPanel(this.GameOverPanel);
	}

	public void HomeButtonClick(){
		SoundManager.instance.playButton();
		quitGame();
		// quitGame has already popped one panel; this loop pops the rest down to the base panel,
		// which is then shown again.
		int panelnumbers = UIPageList.Count - 1;
		for(int idx = panelnumbers; idx > 0; --idx){
			this.UIPageList[idx].SetActive(false);
			this.UIPageList.RemoveAt(idx);
		}
		this.UIPageList[0].SetActive(true);
		GamedataManager.instance.isLose = false;
	}

	public void SoundClick(){
		SoundManager.instance.MuteEfx(this.sound.value);
		userdata.sound = sound.value;
		GameDataEditor.GDEDataManager.UpdateItem(this.userdata, false);
		GameDataEditor.GDEDataManager.Save();
	}

	public void MusicClick(){
		SoundManager.instance.MuteBGM(this.music.value);
		userdata.music = music.value;
		GameDataEditor.GDEDataManager.UpdateItem(this.userdata, false);
		GameDataEditor.GDEDataManager.Save();
	}

	IEnumerator NoCoinAnim(){
		// Fades NoCoin to fully visible over one second, waits one second, then fades it out.
		TweenAlpha.Begin(NoCoin, 1.0f, 1.0f, 0.0f);
		yield return new WaitForSeconds(1.0f);
		TweenAlpha.Begin(NoCoin, 1.0f, 0.0f, 0.0f);
	}

	private GameDataEditor.GDEBestValueData BestValue{
		// Fetched on first use and cached after that.
		get{
			if(this.bestvalue == null)
				this.bestvalue = GamedataManager.instance.getBestValue();
			return this.bestvalue;
		}
	}
}

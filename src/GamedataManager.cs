/*
 * Keeps one persistent object that loads the game data store and carries state shared across
 * scenes and scripts: run flags, distance, score, coins, the player transform and the magnet flag.
 * Awake initializes the data manager and loads the three character records, the user record and
 * the best-value record. It then splits every experience record into an experience list and a
 * skill list. Start looks up the enemy spawn pool, so getPool returns null until Start has run.
 * Other scripts read and write the public fields directly through instance.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class GamedataManager : MonoBehaviour {
	public static GamedataManager instance=null;  
	public bool isRush=false;
	public bool isRocket=false;
	public bool isSlow=false;
	public bool isOverRush = false;//超级加速
	public int RushDistance=0;
	/// <summary>
	/// Raw distance, advanced each frame by MapScroll; the distance label and item spawning divide
	/// it by 10.
	/// </summary>
	public int moveDis=0;
	public int enemyDestroy=0;
	public bool isStart=false;
	public bool isLose=false;
	
	SpawnPool pool; 
	GameDataEditor.GDECharacterData character1;
	GameDataEditor.GDECharacterData character2;
	GameDataEditor.GDECharacterData character3;
	GameDataEditor.GDEUserData userdata;

	public int numScore=0;
	public int coinCount=0;
	
	public GameDataEditor.GDEBestValueData bestvalue;

	private List<GameDataEditor.GDEExperienceData> Experience=new List<GameDataEditor.GDEExperienceData>();
	private List<GameDataEditor.GDEExperienceData> Skills=new List<GameDataEditor.GDEExperienceData>();
	public List<GameDataEditor.GDEExperienceData> AllChangedata;

	/// <summary>
	/// Must be assigned before any pickup or pet that follows or pulls toward the player reads it.
	/// </summary>
	public Transform playerinstance;

	public bool isMagneting;
	
	void Awake(){
		
		GameDataEditor.GDEDataManager.Init("gde_data", false);
		
		//Check if instance already exists
		if (instance == null)
			//if not, set instance to this
			instance = this;
		
		//If instance already exists and it's not this:
		else if (instance != this)
			
			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
			Destroy(gameObject);   
		
		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);    
		
		character1=new GameDataEditor.GDECharacterData(GameDataEditor.GDEItemKeys.Character_character1);
		character2=new GameDataEditor.GDECharacterData(GameDataEditor.GDEItemKeys.Character_character2);
		character3=new GameDataEditor.GDECharacterData(GameDataEditor.GDEItemKeys.Character_character3);
		userdata=new GameDataEditor.GDEUserData(GameDataEditor.GDEItemKeys.User_my);
		bestvalue=new GameDataEditor.GDEBestValueData(GameDataEditor.GDEItemKeys.BestValue_myBest);

		// Must be filled before initExperienceData, which partitions this list.
		AllChangedata=GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDEExperienceData>();
		
		initExperienceData();
	}
	
	void Start(){
		pool = PoolManager.Pools["enemypool"];
	}

	private void initExperienceData(){
		foreach(GameDataEditor.GDEExperienceData change in AllChangedata){
			// Groups 0 to 7 go to the experience list and every other group, including 8, goes to
			// skills.
			if(change.group<8){
				Experience.Add(change);
			}else{
				Skills.Add(change);
			}
		}
		Debug.Log("Experience:"+Experience.Count+", Skills:"+Skills.Count);
	}

	public SpawnPool getPool(){
		return pool;
	}

	public GameDataEditor.GDECharacterData getCharacter1(){
		return character1;
	}

	public GameDataEditor.GDECharacterData getCharacter2(){
		return character2;
	}

	public GameDataEditor.GDECharacterData getCharacter3(){
		return character3;
	}

	public GameDataEditor.GDEUserData getUserData(){
		return userdata;
	}

	/// <summary>
	/// True while coin_num minus price stays at zero or above; with 100 coins a price of 100 passes
	/// and 101 fails.
	/// </summary>
	public bool checkCoinIsEnough(int price){
		if(userdata.coin_num-price<0){
			return false;
		}
		return true;
	}

	public GameDataEditor.GDEBestValueData getBestValue(){
		return bestvalue;
	}

	public List<GameDataEditor.GDEExperienceData> getExperienceData(){
		return Experience;
	}

	public List<GameDataEditor.GDEExperienceData> getSkillsData(){
		return Skills;
	}
}

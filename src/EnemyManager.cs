/*
 * Spawns enemies for a run based on distance travelled, which it reads each frame from the shared
 * GamedataManager as moveDis / 10. Each new distance value updates the pool of enemy kinds that
 * waves draw from, adds score and may drop falling monsters. A timer whose period shrinks with
 * distance then fills every spawner. GameController's static reset event clears this state between
 * runs. Sprint rushes are ended here once their target distance is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class EnemyManager : MonoBehaviour {
	public Transform[] enemySpawner;
	public Transform[] enemys;
	public Transform boomEnemy;
	public Transform dropEnemy;

	public const int ENEMYCOUNT = 5;
	private int dis;
	/// <summary>
	/// Bands for the wave timer: a distance strictly between entries idx and idx+1 selects band
	/// idx.
	/// </summary>
	private int[] distances = {0, 500, 1500, 2500, 4000 ,6000, 9000, 12000,15000,18000,26000,30000};
	/// <summary>
	/// One distance range per enemy kind: inside range idx, kind idx+1 is added at five even steps,
	/// and at the range end the pool is reset to kind idx+2.
	/// </summary>
	private int[][] maps = {
		new int[]{300, 2700},
		new int[]{1500, 5000},
		new int[]{3500, 8000},
		new int[]{5500, 13000},
		new int[]{9000, 21000},
		new int[]{17000, 35000}
	};
	private int predis;
	/// <summary>
	/// Enemy tags that ordinary wave slots pick from at random; duplicates are kept, so a tag that
	/// appears more often is picked more often.
	/// </summary>
	private List<int> map;

	private float interval;
	private float utime;
	private float vy;

	private SpawnPool pool;
	private GameController controller;

	/// <summary>
	/// These tags lie outside the enemys indexes used by the distance ranges, so spawnEnemy can
	/// route them to the drop and boom prefabs.
	/// </summary>
	private int DROPMONSTER = 9;
	private int BOOMMONSTER = 10;

	private SpawnPool Pool{
		get{
			if(pool == null)
				pool = GamedataManager.instance.getPool();
			return pool;
		}
	}
	void Awake(){
		this.controller = this.GetComponent<GameController>();
	}
	// Use this for initialization
	void Start () {
		this.map = new List<int>();
		this.interval = 2.0f;
		this.utime = 0;
		this.vy = 320;
		this.predis = 0;
		// The event is static, so OnDestroy must unsubscribe, or the event would keep calling into
		// a destroyed component.
		GameController.resetenemy += resetEnemy;
	}

	void OnDestroy(){
		GameController.resetenemy -= resetEnemy;
	}

	private void resetEnemy(){
		map.Clear();
		this.interval = 2.0f;
		this.utime = 0;
		this.vy = 320;	
		this.predis = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(GamedataManager.instance.isLose || !GamedataManager.instance.isStart)
			return;
		this.dis = GamedataManager.instance.moveDis / 10;

		// An over-rush is excluded here because GameController ends it on a timer instead.
		if(!GamedataManager.instance.isOverRush && GamedataManager.instance.isRush && this.dis >= GamedataManager.instance.RushDistance){
			GamedataManager.instance.isRush = false;
			GamedataManager.instance.RushDistance = 0;
			GameObject shockwave = GamedataManager.instance.playerinstance.Find("ShockWave").gameObject;
			shockwave.SetActive(false);
			controller.RushBoundry.SetActive(false);
		}

		// This block runs once per distance step, not once per frame, and each milestone fires
		// only if dis lands exactly on its value.
		if(dis != predis)
		{
			this.predis = dis;
			for(int idx = 0; idx < maps.Length; idx++) {
				if(dis >= maps[idx][0] && dis <= maps[idx][1])
				{
					// Example: range 300..2700 gives a step of 480, so kind 1 is added at 300,
					// 780, 1260, 1740, 2220 and 2700.
					int distance = (maps[idx][1] - maps[idx][0]) / ENEMYCOUNT;
					if((dis - maps[idx][0]) % distance == 0)
						map.Add(idx+1);
					// At the range end the gathered kinds are dropped and replaced by the next
					// kind, with kind 0 added too while dis is below 8500.
					if(dis == maps[idx][1] && this.map.Count > 0)
					{
						this.map.Clear();
						if(dis < 8500)
							this.map.Add(0);
						this.map.Add(idx+2);
					}
				}
			}
			if(GamedataManager.instance.isRush)
				GamedataManager.instance.numScore += 20;
			else if(GamedataManager.instance.isSlow)
				GamedataManager.instance.numScore += 1;
			else
				GamedataManager.instance.numScore += 2;

			if(!GamedataManager.instance.isSlow)
			{
				// 3000 is a multiple of both 1000 and 300; the 1000 branch is taken.
				if(dis != 0 && dis % 1000 == 0){
					int prerandnumber = 0;
					for(int i = 0; i < ENEMYCOUNT;++i)
					{
						// Speed factor 1.0..4.0: r is 0..5 and is bumped by one when it equals the
						// previous spawner's value. Example: previous 2 and r 2 give 3, so speed
						// is 2.5.
						int randnumber = Random.Range(0, 6);
						if(randnumber == prerandnumber)
							randnumber++;
						spawnEnemy(this.DROPMONSTER, this.enemySpawner[i].position, i, 1.0f + randnumber * 0.5f);		
						prerandnumber = randnumber;
					}
				}else if (dis != 0 && dis % 300 == 0){
					int index = Random.Range(0, enemySpawner.Length);
					// Index -1 marks this as a single drop monster.
					spawnEnemy(this.DROPMONSTER, this.enemySpawner[index].position, -1, 1.0f);
				}
			}
		}

		for(int idx = 0; idx < distances.Length -1; idx++) {
			// The comparisons are strict, so at a band boundary or at 30000 and beyond the
			// previous values stay. Example: dis 2000 is band 2, giving interval 1.8 s and vy 400.
			if(dis > distances[idx] && dis < distances[idx+1]) {
				if(GamedataManager.instance.isRush) {
					interval = (2.0f - idx * 0.1f) / 10.0f;
					vy = (800.0f / (2.5f - 0.25f * idx)) * 10.0f;
				}else if(GamedataManager.instance.isSlow){
					interval = (2.0f - idx * 0.1f) * 5;
					vy = (800.0f / (2.5f - 0.25f * idx)) / 5.0f;
				}else{
					interval = 2.0f - idx * 0.1f;
					vy = 800.0f / (2.5f - 0.25f * idx);
				}
				break;
			}
		}

		utime += Time.deltaTime;
		if(utime > interval) {

			this.utime = 0.0f;
			// Only results 0..4 match a slot, so about one wave in twenty has a boom monster.
			int boomIndex = Random.Range(0, ENEMYCOUNT * 20);
			// This slot always gets kind 0 and takes precedence over the boom slot.
			int randnumber = Random.Range(0, ENEMYCOUNT);
			for(int idx = 0; idx < ENEMYCOUNT; ++idx) {
				int mindex = Random.Range(0, this.map.Count);

				if(this.map.Count <= 0) {
					spawnEnemy(0, this.enemySpawner[idx].position, idx, 0);
				}else if(idx == randnumber){
					spawnEnemy(0, this.enemySpawner[idx].position, idx, 0);
				}else if(idx == boomIndex){
					spawnEnemy(this.BOOMMONSTER, this.enemySpawner[idx].position, idx, 0);
				}else{
					spawnEnemy(this.map[mindex], this.enemySpawner[idx].position, idx, 0);
				}
			}
		}
	}

	/// <summary>
	/// Any tag other than DROPMONSTER and BOOMMONSTER indexes the enemys array directly.
	/// </summary>
	public void spawnEnemy(int tag, Vector3 pos, int index, float speed){
		if(tag != this.DROPMONSTER && tag != this.BOOMMONSTER){
			Pool.Spawn(this.enemys[tag], pos, this.enemys[tag].rotation);	
		}else if(tag == this.DROPMONSTER){
			Transform trans = Pool.Spawn(dropEnemy, pos, this.dropEnemy.rotation);
			if(index < 0)
				trans.GetComponent<DropMonster>().isSingleMonster = true;
			else
				trans.GetComponent<DropMonster>().isSingleMonster = false;
		}else if(tag == this.BOOMMONSTER){
			Pool.Spawn(this.boomEnemy, pos, this.boomEnemy.rotation);
		}
	}
	
}

/*
 * Drives one pooled pickup: when spawned it tweens forward along z by uppos, then drifts down z at
 * five units per second. While the magnet is active and the pickup has passed z -2, it is also
 * pulled toward the player. On touching a collider tagged matchingTag it applies its effect by
 * item_type, spawns an optional explosion from the shared pool and despawns itself. Coin amounts
 * go into GamedataManager.coinCount, double shot is raised as a static event, and the sprint and
 * laser effects call GameController and PlayerController.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening; 

public enum Item_type{
	/// <summary>
	/// 金币
	/// </summary>
	Coin,
	/// <summary>
	/// 双火
	/// </summary>
	DoubleShot,
	/// <summary>
	/// 红宝石
	/// </summary>
	GemRed,
	/// <summary>
	/// 绿宝石
	/// </summary>
	GemGreen,
	/// <summary>
	/// 蓝宝石
	/// </summary>
	GemBlue,
	/// <summary>
	/// 无敌
	/// </summary>
	Invincible,
	/// <summary>
	/// 磁铁
	/// </summary>
	Magnet,
	/// <summary>
	/// 激光
	/// </summary>
	Laser,
	/// <summary>
	/// 神秘盒子
	/// </summary>
	Box
}
public class ItemDefine : MonoBehaviour {
	public Item_type item_type;
	public float ScrollSpeed=-0.2f; 
	public float RushScrollSpeed=-0.001f;
	public float DropSpeed=0.05f;
	private float scrollerTimer; 
	
	private Vector3 startPosition;
	private float newPosition;
	private Transform _trans;
	
	private SpawnPool pool; 
	public string matchingTag ;//分享，比对
	private bool canFall;
	public float uppos=1f;

	public Transform ExplosionPrefa;
	
	public delegate void DoubleShot();
	/// <summary>
	/// Static, so every subscriber is notified whichever pickup instance fires it.
	/// </summary>
	public static event DoubleShot doubleshot;

	private GameController gamecontroller;

	void Start(){
		gamecontroller=Camera.main.transform.GetComponent<GameController>();
	}
	
	void OnSpawned() {
		// Runs on each spawn from the pool, unlike Start, so every reuse repeats the throw-up.
		startPosition=Trans.position ;
		throwupAnim();
	}
	
	void OnDespawned() {
		scrollerTimer =0;
		newPosition=0; 
		// canFall is cleared so a reused pickup stays still until its next throw-up finishes.
		canFall=false;
	}

	/// <summary>
	/// 物体死亡
	/// </summary>
	void itemDestroy(){
		switch (item_type) {
		case Item_type.Coin:
			GamedataManager.instance.coinCount++;
			SoundManager.instance.playGetCoin();
			break;
		case Item_type.DoubleShot:
			if(doubleshot!=null){
				doubleshot();
			}
			break;
		case Item_type.GemRed:
			// A red gem adds 10 coins, green 20 and blue 30, against 1 for a plain coin.
			GamedataManager.instance.coinCount+=10;
			SoundManager.instance.playGetGem();
			break;
		case Item_type.GemGreen:
			GamedataManager.instance.coinCount+=20;
			SoundManager.instance.playGetGem();
			break;
		case Item_type.GemBlue:
			GamedataManager.instance.coinCount+=30;
			SoundManager.instance.playGetGem();
			break;
		case Item_type.Invincible:
			if(gamecontroller!=null){
				gamecontroller.ClickItemButton("item_sprint1500");
			}
			break;
		case Item_type.Magnet:
			GamedataManager.instance.isMagneting=true;
			// Invoke is on this pickup, which is despawned right after; the engine still runs the
			// pending stopMagneting on the inactive object.
			Invoke("stopMagneting",10);
			break;
		case Item_type.Laser:
			GamedataManager.instance.playerinstance.GetComponent<PlayerController>().showRocketEffect();
			break;
		case Item_type.Box:
			
			break;
		default:
			
			break;
		}
	}

	private void stopMagneting(){
		GamedataManager.instance.isMagneting=false;
	}
	
	void OnTriggerEnter(Collider other) {
		TriggerEnter (other);
	}
	
	public void TriggerEnter(Collider other){
		// Colliders without matchingTag are ignored, leaving the pickup in play.
		if(!other.CompareTag(matchingTag)){
			return;
		}
		itemDestroy();
		if(ExplosionPrefa!=null){	
			Pool.Spawn(ExplosionPrefa, transform.position, ExplosionPrefa.rotation);
		}
		Pool.Despawn(Trans);
	}

	private void throwupAnim(){
		// Speed-based, so DropSpeed is distance per second: with uppos 1 and DropSpeed 0.05 the
		// climb takes 20 seconds.
		Trans.DOMoveZ(Trans.position.z+uppos, DropSpeed).SetSpeedBased(true).SetAutoKill(true).SetEase(Ease.OutSine).OnComplete(throwupAnimDone);
	}
	
	private void throwupAnimDone(){
		canFall=true;
	}
	
	void Update(){
		if(canFall){
			offset=Trans.position;
			offset.z-=5*Time.deltaTime;
			Trans.position=offset;
			if(GamedataManager.instance.isMagneting){
				if(Trans.position.z<-2){
					ControllerMove(GamedataManager.instance.playerinstance.position);
				}
			}

		}
	}

	private Vector3 offset;
	
	private Vector3 offsetmovement=Vector3.zero;
	void ControllerMove(Vector3 playerPos){
		offset=(playerPos-Trans.position);
		// Moves 5 times deltaTime of the remaining x and z gap each frame; at 0.02 seconds per
		// frame a gap of 2 shrinks by 0.2.
		offsetmovement.Set(offset.x*5*Time.deltaTime,0,offset.z*5*Time.deltaTime);
		transform.position=Trans.position+offsetmovement;
	}
	
	#region Private Properties
	private Transform Trans{
		get {
			if(_trans==null){
				_trans=transform;
			}
			return _trans;
		}
	}
	
	private SpawnPool Pool{
		get {
			if(pool==null){
				pool=GamedataManager.instance.getPool();
			}
			return pool;
		}
	}
	#endregion
}

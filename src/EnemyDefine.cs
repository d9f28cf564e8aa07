using UnityEngine;
using PathologicalGames;
public class EnemyDefine : MonoBehaviour 
{
	/// <summary>
	/// This int field hides Component.tag. It indexes hps and is added to the score on a kill, and
	/// 8 makes the enemy ignore bullets.
	/// </summary>
	[Range(0,8)]
	public int tag;
	public string matchingTag;
	public Transform ExplosionPrefa;
	public Color freezeColor;
	public SpriteRenderer EnemySprite;


	public float ScrollSpeed = -0.2f;
	public float RushScrollSpeed = -0.001f;
	public float SlowScrollSpeed = -1f;
	private float scrollerTimer;
	private Vector3 startPosition;
	private float newPosition;
	private Transform _trans;
	private SpawnPool pool;
	//怪的生命值

	public float lifes ;

	//血量表
	int[] hps = new int[]{10,20,40,80,160,320,640,40,40,10};

	//道具管理器
	private ItemManager itemManager;
	//是否冰冻状态
	private bool isFreeze;
	void Start()
	{
		itemManager = Camera.main.GetComponent<ItemManager>();
	}

	//初始化怪的数据
	void initdata(){
		// Health is half the table value: tag 3 gives 80 * 0.5 = 40. It is reset on every spawn.
		lifes = hps [tag] *0.5f;


	}
    void Update() 
	{
		// Frozen enemies stop scrolling. Only despawning clears isFreeze.
		if (GamedataManager.instance.isLose || isFreeze)
			return;
		// Rush wins over slow when both flags are set. The position moves on at the current speed,
		// so a change of speed does not jump it.
		if (GamedataManager.instance.isRush) {
			newPosition += Time.deltaTime * RushScrollSpeed;
		} else if (GamedataManager.instance.isSlow) {
			newPosition += Time.deltaTime * SlowScrollSpeed;
		}else {
			newPosition += Time.deltaTime * ScrollSpeed;
		}

		scrollerTimer += Time.deltaTime;

		Trans.position = startPosition + Vector3.forward * newPosition;
    }
	void OnSpawned() 
	{
		// The scroll origin is the spawn position. The timer was zeroed on the previous despawn.
		startPosition = Trans.position;
		initdata();
	}

	void OnDespawned(){
		scrollerTimer = 0;
		newPosition = 0;
		isFreeze = false;
		EnemySprite.color = Color.white;
	}


	/// <summary>
	/// 受到攻击
	/// </summary>
	/// <param name="damagePoints">Damage points.</param>
	public void TakeDamage(float damagePoints)
	{
		float tmpHealth = lifes -damagePoints;
		bool bIsDead = tmpHealth <= 0;
		// Zero or negative damage is ignored unless health is already at or below it.
		if(damagePoints <= 0 && !bIsDead) return;

		this.lifes = tmpHealth;
		// On a kill, tag is added to the score, so tag 0 enemies score nothing.
		if (this.lifes <= 0) {
			if (ExplosionPrefa != null) {
				Pool.Spawn (ExplosionPrefa, this.transform.position, ExplosionPrefa.rotation);

			}
			//随机掉落道具
			itemManager.SpawnItems(Trans);
			//加分
			GamedataManager.instance.numScore += tag;
			GamedataManager.instance.enemyDestroy++;
			Pool.Despawn (Trans);
			SoundManager.instance.playMonsterDie ();
		}
	}
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>

	void OnTriggerEnter(Collider other){


			TriggerEnter (other);

	}



	public void TriggerEnter(Collider other)
	{

		//最后的火箭边界
		if (GamedataManager.instance.isRush && other.CompareTag ("RushBoundry")) {
			// Passing the full remaining health makes sure the kill path runs.
			TakeDamage (lifes);
			return;
		}
		//火箭加速
		if (GamedataManager.instance.isRocket && other.CompareTag ( "RocketLine")) {
			TakeDamage (lifes);
			return;
		}
		// Tag 8 enemies die only through the rush and rocket boundaries above.
		if (!other.CompareTag (matchingTag) || tag == 8)
			return;
		//获取子弹属性
		BulletDefine bd = other.GetComponent<BulletDefine> ();
		if (bd == null)
			return;
		//判断是否雪球子弹
		if (bd.bullettype == Bullet_type.PetSnow) {
			freeze ();
		}
		//值血
		TakeDamage (bd.damage);
		//销毁子弹
		if(bd.bullettype != Bullet_type.PetLight)
			Pool.Despawn (other.transform);
	}

	/// <summary>
	/// 冰冻怪物
	/// </summary>
	private void freeze(){
		isFreeze = true;
		EnemySprite.color = freezeColor;
	}

	/// <summary>
	/// Gets the trans.
	/// </summary>
	/// <value>The trans.</value>
	private Transform Trans {
		get { 
			if (_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}
	/// <summary>
	/// Gets the pool.
	/// </summary>
	/// <value>The pool.</value>
	private SpawnPool Pool {
		get { 
			if (pool == null) {
				pool = GamedataManager.instance.getPool ();
			}
			return pool;
		}
	}
}

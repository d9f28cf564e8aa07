using UnityEngine;

public enum Bullet_type{
	Player1_Bullet,
	Player2_Bullet,
	Player3_Bullet,
	PetGeneral,
	PetFire,
	PetSnow,
	PetLight,
	SuperBullet
}

public class BulletDefine : MonoBehaviour {

	/// <summary>
	/// 飞行速度参数
	/// </summary>
	public float speed;

	/// <summary>
	/// 子弹刚体组件
	/// </summary>
	public Rigidbody rig;

	/// <summary>
	/// 子弹类型（宠物子弹和人物子弹）
	/// </summary>
	public Bullet_type bullettype;

	/// <summary>
	/// 子弹伤害值
	/// </summary>
	public float damage;

	/// <summary>
	/// 贴图
	/// </summary>
	public SpriteRenderer renderer;

	/// <summary>
	/// 宠物攻击等级
	/// </summary>
	// The data holds no pet level, so pet bullets stay at level 1; init loads the player's.
	private int bullet_level = 1;
	// Pooled objects do not rerun Start, so the setup runs at each spawn.
	void OnSpawned()
	{
		init ();
		initPetBullet ();
		bulletmove ();
	}

	/// <summary>
	/// 初始化人物子弹伤害
	/// </summary>
	private void init()
	{
		switch (bullettype)
		{
		case Bullet_type.Player1_Bullet:
			bullet_level = GamedataManager.instance.getCharacter1 ().bullet_level;
			renderer.sprite = Resources.Load ("weapon/01_0" + bullet_level, typeof(Sprite)) as Sprite;
			// Player 1 damage is level + 1, so level 2 gives 3. Player 2 multiplies this by 0.75
			// (2.25) and player 3 by 1.25 (3.75).
			damage =  bullet_level + 1;
			break;
		case Bullet_type.Player2_Bullet:
			bullet_level = GamedataManager.instance.getCharacter2 ().bullet_level;
			renderer.sprite = Resources.Load ("weapon/02_0" + bullet_level, typeof(Sprite)) as Sprite;
			damage = (bullet_level + 1) * 0.75f;
			break;
		case Bullet_type.Player3_Bullet:
			bullet_level = GamedataManager.instance.getCharacter3 ().bullet_level;
			renderer.sprite = Resources.Load ("weapon/03_0" + bullet_level, typeof(Sprite)) as Sprite;
			damage = (bullet_level + 1) * 1.25f;
			break;
		default:
			break;

		}
	}

	/// <summary>
	/// 初始化宠物子弹伤害
	/// </summary>
	private void initPetBullet()
	{
		switch (bullettype)
		{
		case Bullet_type.PetGeneral:
			// With bullet_level 1, general deals 1, fire deals 4 and snow deals 2.
			damage = 0.5f + bullet_level * 0.5f;
			break;
		case Bullet_type.PetFire:
			damage =2 +  bullet_level * 2;
			break;
		case Bullet_type.PetSnow:
			damage =  1 + bullet_level;
			break;
		case Bullet_type.PetLight:
			damage = 1000;
			break;
		case Bullet_type.SuperBullet:
			damage =10;
			break;
		default:
			break;

		}

	}

	/// <summary>
	/// 子弹飞行
	/// </summary>
	private void bulletmove()
	{
		// Light bullets get no velocity and are despawned after one second. Enemies do not despawn
		// them on hit.
		if (bullettype != Bullet_type.PetLight) {
			rig.velocity = transform.forward * speed;
		} else {
			Invoke ("destroy", 1f);
		}
	}

	/// <summary>
	/// 销毁
	/// </summary>
	private void destroy()
	{
		// Skips the despawn if the bullet was already returned to the pool before the delayed call
		// fires.
		if (gameObject.activeSelf)
			GamedataManager.instance.getPool ().Despawn (transform);
	}
}

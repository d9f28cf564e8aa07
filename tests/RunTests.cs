/*
 * Plays whole runs through the scene: starting with pets and items, steering, enemy rows and
 * drops, pickups, the rocket, clock and sprint items, losing and reviving, and pausing. Runs begin
 * with Game.StartGame and advance by Frames and Seconds at Program.FrameTime. Pooled objects are
 * found by their clone names, and Restart shows what a run saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 6 to 13: a run, from its start to its loss and its end.
/// </summary>
public class RunTests : GameTest
{
	/// <summary>
	/// Spawns the item prefab at that index from the pool, 2 units ahead of the player in z with
	/// the prefab's rotation. One frame is then stepped so its scripts have started before the test
	/// uses it.
	/// </summary>
	static GameObject Pickup(int index)
	{
		Transform prefab = Get<ItemManager>("Camera").items[index];
		GameObject pickup = Data.getPool().Spawn(prefab, Player.transform.position + new Vector3(0, 0, 2), prefab.rotation).gameObject;
		Frames(1);
		return pickup;
	}

	[Fact]
	public void StartingARunSpawnsThePlayerAndPetsThatFirePooledBullets()
	{
		// left_pet 2 brings Pet2 only. At bullet level 3 both player and pet bullets deal 4, and
		// the sprint button shows until about 2.1 s into the run.
		User.left_pet = 2;
		User.item_sprint3000 = 1;
		User.coin_num = 500;
		Data.getCharacter1().bullet_level = 3;
		Game.StartGame();
		Assert.True(Obj("UI/GamePanel").activeSelf);
		Assert.Equal("fight", Get<AudioSource>("SoundManager/Music").clip.name);
		// The player starts at x 0, z -3.
		Assert.Equal(new Vector3(0, 0, -3), Spawned("Player1").Single().transform.position);
		Assert.Single(Spawned("Pet2"));
		Assert.Empty(Spawned("Pet1"));
		Assert.True(Obj("UI/GamePanel/Items/item_sprint3000").activeSelf);
		Seconds(0.5f);
		GameObject bullet = Spawned("Player1Bullet").First();
		Assert.Equal(4, bullet.GetComponent<BulletDefine>().damage);
		Assert.Equal(4, Spawned("Pet2Bullet").First().GetComponent<BulletDefine>().damage);
		Seconds(1.6f);
		Assert.False(Obj("UI/GamePanel/Items/item_sprint3000").activeSelf);

		Game.HomeButtonClick();
		Game.ShowNextPanel(Obj("UI/ShopPanel"));
		Buy(0);
		Game.BackToPreviousPanel();
		Game.StartGame();
		Seconds(0.2f);
		// The bullet kept from the first run is reused by the pool in the second run, active again
		// and now dealing 5 after the shop upgrade.
		Assert.True(bullet.activeSelf);
		Assert.Equal(5, bullet.GetComponent<BulletDefine>().damage);
	}

	[Fact]
	public void FlyingFollowsTheFingerAndTheRunIsCountedAndShown()
	{
		User.left_pet = 1;
		Data.getBestValue().BestDistance = 5;
		Game.StartGame();
		GameObject pet = Spawned("Pet1").Single();
		// Dragging 100 pixels right is one world unit at 100 pixels per unit. After five frames
		// the player is part way there and the pet keeps exactly one unit to its left.
		Input.SetMouse("down", 360, 300);
		Frames(1);
		Input.SetMouse("drag", 460, 300);
		Frames(5);
		float x = Player.transform.position.x;
		Assert.True(x > 0 && x < 1);
		Assert.Equal(x - 1, pet.transform.position.x, 3);
		// A drag to 1060 points 7 units right, but after 20 frames the player's x is held at 2.5.
		Input.SetMouse("drag", 1060, 300);
		Frames(20);
		Assert.Equal(2.5f, Player.transform.position.x);
		Input.SetMouse("up", 1060, 300);

		// After two seconds the map has scrolled below z 0, the distance label reads moveDis/10
		// and the score label reads numScore. Passing the BestDistance of 5 shows NewBest with the
		// congratulate clip, and its End hides it.
		Seconds(2);
		Assert.True(Get<MapScroll>("UI/GamePanel/Map").transform.position.z < 0);
		Assert.Equal((Data.moveDis / 10).ToString(), Get<UILabel>("UI/GamePanel/Distance").text);
		Assert.Equal(Data.numScore.ToString(), Get<UILabel>("UI/GamePanel/Score").text);
		GameObject best = Player.transform.Find("NewBest").gameObject;
		Assert.True(best.activeSelf);
		Assert.Equal("congratulate", Get<AudioSource>("SoundManager/Efx").clip.name);
		best.GetComponent<AnimalEvent>().End();
		Frames(5);
		Assert.False(best.activeSelf);

		// With the record raised to 1000, NewBest stays hidden through the first second of a fresh
		// run.
		Data.getBestValue().BestDistance = 1000;
		Game.restartGame();
		Seconds(1);
		Assert.False(best.activeSelf);
	}

	[Fact]
	public void EnemiesComeInRowsTakeHitsAndDropPickupsWhenKilled()
	{
		// After 2.1 s the first row holds five Enemy0 moving down in z.
		Game.StartGame();
		Seconds(2.1f);
		var row = Spawned("Enemy0");
		Assert.Equal(5, row.Count);
		float z = row[0].transform.position.z;
		Frames(5);
		Assert.True(row[0].transform.position.z < z);
		// Under isSlow one frame moves the row only 0.025 in z.
		Data.isSlow = true;
		z = row[0].transform.position.z;
		Frames(1);
		Assert.Equal(z - 0.025f, row[0].transform.position.z, 3);
		Data.isSlow = false;

		// One bullet hit leaves 3 lives and despawns the bullet. Three more damage kills the
		// enemy, counts enemyDestroy and spawns one coin and one explosion, which is gone by 0.6
		// s.
		GameObject bullet = Spawned("Player1Bullet").First();
		Hit(row[0], bullet);
		Assert.Equal(3, row[0].GetComponent<EnemyDefine>().lifes);
		Assert.False(bullet.activeSelf);
		row[0].GetComponent<EnemyDefine>().TakeDamage(3);
		Assert.False(row[0].activeSelf);
		Assert.Equal(1, Data.enemyDestroy);
		Assert.Single(Spawned("Explosion"));
		Assert.Single(Spawned("Coin"));
		Seconds(0.6f);
		Assert.Empty(Spawned("Explosion"));
		// Triggering row[1] against Boundary with false despawns it.
		Engine.Trigger(Obj("Boundary"), row[1], false);
		Assert.False(row[1].activeSelf);

		// Crossing 9980 spawns a row of five DropEnemy with their WarningLine shown; 2.1 s later
		// the warning is hidden.
		Data.moveDis = 9980;
		Frames(2);
		var drops = Spawned("DropEnemy");
		Assert.Equal(5, drops.Count);
		Assert.True(drops[0].transform.Find("WarningLine").gameObject.activeSelf);
		Seconds(2.1f);
		Assert.False(drops[0].transform.Find("WarningLine").gameObject.activeSelf);
	}

	[Fact]
	public void PickupsRiseFallAndGiveTheirEffect()
	{
		Game.StartGame();
		// The coin rises in z within 0.25 s, then falls to less than a unit above its start. The
		// coin with pickups 1 and 4 brings coinCount to 41.
		GameObject coin = Pickup(0);
		float z = coin.transform.position.z;
		Seconds(0.25f);
		Assert.True(coin.transform.position.z > z);
		Seconds(1);
		Assert.True(coin.transform.position.z < z + 1);
		Hit(Player, coin);
		Hit(Pickup(1), Player);
		Hit(Pickup(4), Player);
		Assert.Equal(41, Data.coinCount);
		Assert.False(coin.activeSelf);

		// Pickup 3 adds a bullet at x -0.3, and pickup 7 sets isRocket and shows RocketEffect.
		Hit(Pickup(3), Player);
		Seconds(0.5f);
		Assert.Contains(Spawned("Player1Bullet"), b => b.transform.position.x == -0.3f);
		Hit(Pickup(7), Player);
		Assert.True(Data.isRocket && Player.transform.Find("RocketEffect").gameObject.activeSelf);

		// While isMagneting is on, a gem moved to x -2 is drawn rightward within three frames.
		GameObject gem = Pickup(2);
		Hit(Pickup(5), Player);
		Assert.True(Data.isMagneting);
		Seconds(1.5f);
		gem.transform.position = new Vector3(-2, 0, -2.5f);
		Frames(3);
		Assert.True(gem.transform.position.x > -2);

		// Pickup 6 starts a rush.
		Hit(Pickup(6), Player);
		Assert.True(Data.isRush);
	}

	[Fact]
	public void SwipingUpSpendsARocketAndDownAClock()
	{
		// A 350-pixel mouse swipe up spends one rocket, so the label reads 1. RocketLine removes
		// an enemy it touches, and the rocket ends by 2.1 s.
		User.item_rocket = 2;
		User.item_clock = 1;
		Game.StartGame();
		Seconds(2.1f);
		Swipe(200, 550);
		Assert.True(Data.isRocket);
		Assert.Equal("1", Get<UILabel>("UI/GamePanel/RocketNumber").text);
		GameObject enemy = Spawned("Enemy0").First();
		Hit(enemy, Player.transform.Find("RocketEffect/RocketLine").gameObject);
		Assert.False(enemy.activeSelf);
		Seconds(2.1f);
		Assert.False(Data.isRocket || Player.transform.Find("RocketEffect").gameObject.activeSelf);

		// SetTouch turns off mousePresent, so this swipe goes through the touch path: 350 pixels
		// down spends the clock and sets isSlow.
		Input.SetTouch("began", 360, 600);
		Frames(1);
		Input.SetTouch("ended", 360, 250);
		Frames(1);
		Assert.True(Data.isSlow);
		Assert.Equal("0", Get<UILabel>("UI/GamePanel/ClockNumber").text);
		// In slow time moveDis gains 50 per second, and slow time ends within 2.1 s.
		int distance = Data.moveDis;
		Seconds(1);
		Assert.Equal(distance + 50, Data.moveDis);
		Seconds(2.1f);
		Assert.False(Data.isSlow);
		// Restart shows the spent rocket and clock were saved.
		Restart();
		Assert.Equal(1, User.item_rocket);
		Assert.Equal(0, User.item_clock);
		Assert.Equal(1, Data.getBestValue().TotalUseProp);
	}

	[Fact]
	public void ASprintRushesToItsDistanceAndItsLineKillsEnemies()
	{
		// The sprint starts a rush and shows RushBoundry and ShockWave. The next frame adds 20 to
		// the score, and the boundary removes an enemy it touches.
		User.item_sprint1500 = 1;
		Game.StartGame();
		Seconds(2.1f);
		Game.ClickItemButton("item_sprint1500");
		Assert.True(Data.isRush && Obj("RushBoundry").activeSelf);
		Assert.True(Player.transform.Find("ShockWave").gameObject.activeSelf);
		int score = Data.numScore;
		Frames(1);
		Assert.Equal(score + 20, Data.numScore);
		GameObject enemy = Spawned("Enemy0").First();
		Hit(enemy, Obj("RushBoundry"));
		Assert.False(enemy.activeSelf);
		// moveDis counts ten to each RushDistance unit, so reaching RushDistance * 10 ends the
		// rush and hides both. Restart shows the item spent and SingleflightSprint at 1.
		Data.moveDis = Data.RushDistance * 10;
		Frames(1);
		Assert.False(Data.isRush || Obj("RushBoundry").activeSelf);
		Assert.False(Player.transform.Find("ShockWave").gameObject.activeSelf);
		Restart();
		Assert.Equal(0, User.item_sprint1500);
		Assert.Equal(1, Data.getBestValue().SingleflightSprint);
	}

	[Fact]
	public void LosingSavesTheRecordsAndTheItemsReviveOrReplaceThePlayer()
	{
		// Characters 2 and 3 are unlocked so a partner is available. The loss records moveDis/10
		// as BestDistance, freezes moveDis, moves the camera, offers bat and partner, and adds the
		// run's 7 coins to coin_num.
		User.item_bat = 1;
		User.item_partner = 1;
		User.current_character = 2;
		Data.getCharacter2().isLock = false;
		Data.getCharacter3().isLock = false;
		Game.StartGame();
		Seconds(2.1f);
		Data.coinCount = 7;
		Vector3 camera = Obj("Camera").transform.position;
		Hit(Player, Spawned("Enemy0").First());
		Assert.True(Data.isLose);
		Assert.Equal(Data.moveDis / 10, Data.getBestValue().BestDistance);
		int distance = Data.moveDis;
		Frames(2);
		Assert.Equal(distance, Data.moveDis);
		Assert.NotEqual(camera, Obj("Camera").transform.position);
		Assert.True(Obj("UI/GamePanel/Items/item_bat").activeSelf && Obj("UI/GamePanel/Items/item_partner").activeSelf);
		Assert.Equal(7, User.coin_num);

		// The partner revives the run as Player2 at the same spot and clears the Enemy0 row, and
		// the game-over panel stays hidden over the next 5.1 s.
		Vector3 at = Player.transform.position;
		Game.ClickItemButton("item_partner");
		Assert.False(Data.isLose);
		Assert.Equal("Player2(Clone)", Player.name);
		Assert.Equal(at, Player.transform.position);
		Assert.Empty(Spawned("Enemy0"));
		Seconds(5.1f);
		Assert.False(Obj("UI/GameOverPanel").activeSelf);

		// The bat revives into an over-rush with its progress bar. 5.2 s later the run is lost for
		// good, and the game-over panel shows moveDis/10 and coin_num.
		Hit(Player, Spawned("Enemy0").First());
		Game.ClickItemButton("item_bat");
		Assert.True(!Data.isLose && Data.isOverRush && Obj("UI/GamePanel/OverRushProgress").activeSelf);
		Seconds(5.2f);
		Assert.True(Data.isLose);
		Assert.True(Obj("UI/GameOverPanel").activeSelf);
		Assert.Equal((Data.moveDis / 10).ToString(), Get<UILabel>("UI/GameOverPanel/Distance").text);
		Assert.Equal(User.coin_num.ToString(), Get<UILabel>("UI/GameOverPanel/Coins").text);
		// restartGame leaves MainPanel under GamePanel on the stack. The two runs then read as
		// GamePlayCount 2 after Restart.
		Game.restartGame();
		Assert.Equal(new[] { Obj("UI/MainPanel"), Obj("UI/GamePanel") }, Game.UIPageList);
		Restart();
		Assert.Equal(2, Data.getBestValue().GamePlayCount);
	}

	[Fact]
	public void PauseStopsTimeAndTheRunCanBeRetriedRestartedOrLeft()
	{
		Game.StartGame();
		Seconds(1);
		// While paused, ten frames leave moveDis unchanged; one frame after resuming it grows
		// again.
		Game.pauseGame();
		int distance = Data.moveDis;
		Frames(10);
		Assert.Equal(distance, Data.moveDis);
		Assert.True(Obj("UI/PausePanel").activeSelf);
		Game.resumeGame();
		Frames(1);
		Assert.True(Data.moveDis > distance);

		// retry starts over at distance 0 with a single Player1. restartGame zeroes distance,
		// score and coins and keeps the run going.
		Game.retry();
		Assert.Equal(0, Data.moveDis);
		Assert.Single(Spawned("Player1"));
		Seconds(1);
		Game.restartGame();
		Assert.Equal(0, Data.moveDis + Data.numScore + Data.coinCount);
		Assert.True(Obj("UI/GamePanel").activeSelf && Data.isStart && !Data.isLose);
		Player.GetComponent<WeaponController>().doubleShot();
		// Going home ends the run, despawns the player and unwinds the stack to MainPanel alone.
		Game.HomeButtonClick();
		Assert.False(Data.isStart);
		Assert.Empty(Spawned("Player1"));
		Assert.Equal(new[] { Obj("UI/MainPanel") }, Game.UIPageList);
		Assert.True(Obj("UI/MainPanel").activeSelf && !Obj("UI/GamePanel").activeSelf);
		// Ten and a half seconds into the next run, the following second adds between 3 and 5
		// active Player1 bullets.
		Game.StartGame();
		Seconds(10.5f);
		int bullets = Spawned("Player1Bullet").Count;
		Seconds(1);
		Assert.InRange(Spawned("Player1Bullet").Count - bullets, 3, 5);
	}
}

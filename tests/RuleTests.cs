/*
 * Tests the numeric rules behind the game's jobs: shop prices and the weapon cap, which enemies
 * spawn at which distance, the drop enemy's tracking, pickups by distance, enemy health, swipe
 * thresholds, the partner offer and the award checks. Each test sets GamedataManager fields such
 * as moveDis, isSlow or isRush directly, then steps frames so the scripts react to them.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: prices and caps, spawning by distance, enemies' health, the
/// items' limits, the award checks and the data file's defaults.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void TheShopSellsAtAnExactBalanceNotBelowAndCapsTheWeaponAt35()
	{
		// A rocket (item 1) costs 300. At 299 nothing is bought; at 300 one is bought, leaving 0,
		// and the 300 is added to TotalGoldConsumption.
		User.coin_num = 299;
		Data.getCharacter1().bullet_level = 34;
		Game.ShowNextPanel(Obj("UI/ShopPanel"));
		Buy(1);
		Assert.Equal(0, User.item_rocket);
		Assert.Equal(299, User.coin_num);
		User.coin_num = 300;
		Buy(1);
		Assert.Equal(1, User.item_rocket);
		Assert.Equal(0, User.coin_num);
		Assert.Equal(300, Data.getBestValue().TotalGoldConsumption);

		// At bullet level 34, item 0 costs 3600, raises the level to 35 and counts WeaponlevelFull
		// once. A second buy at 35 changes neither the level nor the coins.
		User.coin_num = 10000;
		Buy(0);
		Assert.Equal(35, Data.getCharacter1().bullet_level);
		Assert.Equal(10000 - 3600, User.coin_num);
		Assert.Equal(1, Data.getBestValue().WeaponlevelFull);
		Buy(0);
		Assert.Equal(35, Data.getCharacter1().bullet_level);
		Assert.Equal(10000 - 3600, User.coin_num);
	}

	[Fact]
	public void EnemyTypesUnlockByDistanceBands()
	{
		Game.StartGame();
		// Two frames let the new distance take effect before the spawner runs for two seconds. At
		// 2980 only Enemy1 appears.
		Data.moveDis = 2980;
		Frames(2);
		Seconds(2);
		Assert.NotEmpty(Spawned("Enemy1"));
		Assert.Empty(Spawned("Enemy2"));

		// DespawnAll clears the first band's enemies, so only spawns made at 26980 are counted,
		// and these are Enemy2 only.
		Data.moveDis = 26980;
		Frames(2);
		Data.getPool().DespawnAll();
		Seconds(2);
		Assert.NotEmpty(Spawned("Enemy2"));
		Assert.Empty(Spawned("Enemy1"));
	}

	[Fact]
	public void ALoneDropFollowsThePlayerDuringItsWarningAndSlowTimeDropsNone()
	{
		Game.StartGame();
		Data.moveDis = 2980;
		Frames(2);
		// At 2980 exactly one DropEnemy appears, marked as single. With the player 2 units to its
		// right, the enemy's x grows over five frames.
		GameObject drop = Spawned("DropEnemy").Single();
		Assert.True(drop.GetComponent<DropMonster>().isSingleMonster);
		Player.transform.position = new Vector3(drop.transform.position.x + 2, 0, -3);
		float x = drop.transform.position.x;
		Frames(5);
		Assert.True(drop.transform.position.x > x);

		Data.getPool().DespawnAll();
		// With isSlow set, half a second at 5980 spawns no DropEnemy.
		Data.isSlow = true;
		Data.moveDis = 5980;
		Seconds(0.5f);
		Assert.Empty(Spawned("DropEnemy"));
	}

	[Fact]
	public void PickupsFollowTheDistanceCounters()
	{
		Game.StartGame();
		// Four SpawnItems calls from the first spawner at moveDis 12000 give two red gems, one
		// green gem and one coin.
		Data.moveDis = 12000;
		var items = Get<ItemManager>("Camera");
		for (int i = 0; i < 4; i++)
			items.SpawnItems(Obj("Spawners/0").transform);
		Assert.Equal(2, Spawned("GemRed").Count);
		Assert.Single(Spawned("GemGreen"));
		Assert.Single(Spawned("Coin"));
	}

	[Fact]
	public void EnemyHealthFollowsTheTagSnowFreezesAndTag8IgnoresBullets()
	{
		Game.StartGame();
		var pool = Data.getPool();
		var manager = Get<EnemyManager>("Camera");
		// The enemy from manager.enemys[3] starts with 40 lives.
		GameObject third = pool.Spawn(manager.enemys[3], new Vector3(0, 0, 5), Quaternion.identity).gameObject;
		Assert.Equal(40, third.GetComponent<EnemyDefine>().lifes);

		// The snow shot is pet 3's weapon bullet (pets[2]). After a frame lets both start, one hit
		// takes 2 lives, tints the enemy with freezeColor and holds its z still for five frames.
		GameObject snow = pool.Spawn(Get<GameController>("Camera").pets[2].GetComponent<WeaponController>().shot, Vector3.zero, Quaternion.identity).gameObject;
		Frames(1);
		Hit(third, snow);
		Assert.Equal(38, third.GetComponent<EnemyDefine>().lifes);
		Assert.Equal(third.GetComponent<EnemyDefine>().freezeColor, third.GetComponent<SpriteRenderer>().color);
		float z = third.transform.position.z;
		Frames(5);
		Assert.Equal(z, third.transform.position.z);

		// The boom enemy keeps its 20 lives after a player bullet and a RushBoundry contact made
		// outside a rush.
		GameObject boom = pool.Spawn(manager.boomEnemy, new Vector3(1, 0, 5), Quaternion.identity).gameObject;
		GameObject bullet = pool.Spawn(Get<GameController>("Camera").players[0].GetComponent<WeaponController>().shot, Vector3.zero, Quaternion.identity).gameObject;
		Frames(1);
		Obj("RushBoundry").SetActive(true);
		Hit(boom, bullet);
		Hit(boom, Obj("RushBoundry"));
		Assert.Equal(20, boom.GetComponent<EnemyDefine>().lifes);
		// Once isRush is set, the same boundary contact removes the boom enemy and adds 8 to the
		// score.
		int score = Data.numScore;
		Data.isRush = true;
		Hit(boom, Obj("RushBoundry"));
		Assert.False(boom.activeSelf);
		Assert.Equal(score + 8, Data.numScore);
	}

	[Fact]
	public void SwipesBelow300PixelsAndRepeatedEffectsSpendNothing()
	{
		// A 250-pixel swipe up (200 to 450) spends no rocket and starts none. A 400-pixel swipe
		// while isRocket is already on spends none either.
		User.item_rocket = 2;
		User.item_clock = 2;
		Game.StartGame();
		Swipe(200, 450);
		Assert.Equal(2, User.item_rocket);
		Assert.False(Data.isRocket);

		Data.isRocket = true;
		Swipe(200, 600);
		Assert.Equal(2, User.item_rocket);

		// RushDistance is set far ahead so the rush lasts through the swipe. A swipe down during a
		// rush spends no clock and leaves isSlow off.
		Data.isRush = true;
		Data.RushDistance = 100000;
		Swipe(600, 200);
		Assert.Equal(2, User.item_clock);
		Assert.False(Data.isSlow);

		// With isRocket on and no rush, touching an enemy does not lose the run.
		Data.isRush = false;
		Data.isRocket = true;
		Seconds(2.1f);
		Hit(Player, Spawned("Enemy0").First());
		Assert.False(Data.isLose);
	}

	[Fact]
	public void ThePartnerIsOfferedOnlyWhenAnotherCharacterIsUnlocked()
	{
		// Only character 1 is unlocked in a fresh save, so a loss with a partner in stock does not
		// show the partner button.
		User.item_partner = 1;
		Game.StartGame();
		Seconds(2.1f);
		Hit(Player, Spawned("Enemy0").First());
		Assert.False(Obj("UI/GamePanel/Items/item_partner").activeSelf);
	}

	[Fact]
	public void AwardsOpenOnlyPastTheirCountAndOnlyForTheirGroupsRecord()
	{
		// A copy of HonorPanel's Line template is made so the award checks can be called directly.
		// At 100 eliminated monsters killmonsters1 stays closed, and at 101 it opens.
		var best = Data.getBestValue();
		best.EliminatedMonsters = 100;
		best.TotalDistance = 100000;
		var line = Object.Instantiate(Get<HonorPanel>("UI/HonorPanel").Line.gameObject, Obj("UI").transform).GetComponent<ChangeItem>();
		var killed100 = new GDEExperienceData("killmonsters1");
		line.checkIsAward(killed100);
		Assert.False(killed100.isOpen);
		best.EliminatedMonsters = 101;
		line.checkIsAward(killed100);
		Assert.True(killed100.isOpen);

		// useprop1 stays closed when nothing has been set for it. singleflight1 opens at
		// singleflightDis 1001, but the sprint award waits for SingleflightSprint to reach 1001.
		var useprop = new GDEExperienceData("useprop1");
		line.checkIsAward(useprop);
		Assert.False(useprop.isOpen);
		best.singleflightDis = 1001;
		var single = new GDEExperienceData("singleflight1");
		line.checkIsAward(single);
		Assert.True(single.isOpen);
		var sprint = new GDEExperienceData("singleflightsprint1");
		line.checkIsAward(sprint);
		Assert.False(sprint.isOpen);
		best.SingleflightSprint = 1001;
		line.checkIsAward(sprint);
		Assert.True(sprint.isOpen);
		// initData on an unreached award leaves it closed and shows the view button instead of the
		// award button.
		var gold = new GDEExperienceData("gaingold1");
		line.initData(gold);
		Assert.False(gold.isOpen);
		Assert.True(line.ViewButton.activeSelf && !line.AwardButton.activeSelf);
	}
}

/*
 * Builds the object tree that BuildObjects hands to Engine.Build: templates under one inactive
 * root, the manager objects, the world's spawners and boundaries, then the UI panels. Obj creates
 * and parents an object, At places it, and Add attaches a component and runs an optional setter on
 * it before returning; that setter is how every component gets its fields. Components refer to one
 * another through local variables captured by the setter lambdas. An object must therefore exist
 * before any setter that references it runs, which fixes much of the order below.
 */
using System;
using System.Linq;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// The game's scene, built in code as the engine would load it from the scene file: every script
/// of the game placed as the game uses it, with the fields that it reads set. Sprites, clips and
/// textures are named placeholders.
/// </summary>
public static class Scene
{
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		// SetParent runs before SetActive, so an object made under an inactive parent such as
		// Prefabs keeps its own active flag true yet is inactive in the hierarchy.
		var go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		// With no tag given, the object's tag is left untouched.
		if (tag != null)
			go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static GameObject At(this GameObject go, float x, float z)
	{
		// The position is local to the parent and y is always 0; returning go lets calls chain, as
		// in Obj(...).At(0, 0.5f).transform.
		go.transform.localPosition = new Vector3(x, 0, z);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		// The setter runs after AddComponent has returned and before Add does, so fields are
		// assigned on the finished component; set may be null.
		set?.Invoke(c);
		return c;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Add<UILabel>(Obj(name, parent));
	}

	static UI2DSprite Sprite2D(string name, GameObject parent)
	{
		return Add<UI2DSprite>(Obj(name, parent));
	}

	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static T[] Many<T>(int count, Func<int, T> make)
	{
		// make is called with 0 to count - 1 in order and the results keep that order, so names
		// built from the index line up with array positions.
		return Enumerable.Range(0, count).Select(make).ToArray();
	}

	public static void Build()
	{
		Engine.Build(BuildObjects);
	}

	static void BuildObjects()
	{
		// Prefabs is inactive, so every template below it stays inactive in the hierarchy and List
		// never prints it; the game reaches the templates through fields such as players, pets and
		// enemies.
		var prefabs = Obj("Prefabs", active: false);

		// Loader, sound, analytics and the pool come first, as the panels need them awake.
		var gameManager = Obj("GamedataManager", prefabs);
		Add<GamedataManager>(gameManager);
		var loader = Obj("Loader");
		// Loader keeps a reference to the GamedataManager object that sits under Prefabs.
		Add<Loader>(loader, l => l.gameManager = gameManager);
		Add<CommonData>(loader);
		var sound = Obj("SoundManager");
		Add<SoundManager>(sound, s => {
			// Each of the four audio sources sits on its own child of SoundManager.
			s.efxSource = Add<AudioSource>(Obj("Efx", sound));
			s.musicSource = Add<AudioSource>(Obj("Music", sound));
			s.enemySource = Add<AudioSource>(Obj("Enemy", sound));
			s.bulletSource = Add<AudioSource>(Obj("Bullet", sound));
			// The clips array keeps the order of this list: thirteen entries, from beat to warn.
			s.clips = "beat boom bullet button congratulate dead getcoin getgem invincible monsterdie fight ui warn".Split(' ')
				.Select(n => new AudioClip { name = n }).ToArray();
		});
		Add<FlurryManager>(Obj("FlurryManager"));
		Add<SpawnPool>(Obj("enemypool"), p => p.poolName = "enemypool");

		// Prefabs: bullets, explosion, players, pets, enemies and pickups.
		var explosion = Obj("Explosion", prefabs);
		// The ParticleSystem is added inside ParticleCheck's setter, so it lands on the same
		// Explosion object, with a duration of 0.5 seconds.
		Add<ParticleCheck>(explosion, p => p.particles = Add<ParticleSystem>(explosion, s => s.duration = 0.5f));
		// Makes one bullet template tagged Bullet; Rigidbody and SpriteRenderer are added from
		// inside BulletDefine's setter, on the same object, and stored in rig and renderer.
		Func<string, Bullet_type, Transform> bullet = (name, type) => {
			var go = Obj(name, prefabs, tag: "Bullet");
			Add<Collider>(go);
			Add<BulletDefine>(go, b => {
				b.speed = 10;
				b.bullettype = type;
				b.rig = Add<Rigidbody>(go);
				b.renderer = Add<SpriteRenderer>(go);
			});
			return go.transform;
		};
		// Puts a WeaponController on go that fires shot from a centre spawn at local z 0.5 and
		// from two side spawns at x -0.3 and 0.3, with a fire rate of 0.25 and a delay of 0.1.
		Func<GameObject, Transform, WeaponController> weapon = (go, shot) => Add<WeaponController>(go, w => {
			w.shot = shot;
			w.shotSpawn = Obj("ShotSpawn", go).At(0, 0.5f).transform;
			w.multiShotSpawn = new[] { Obj("ShotLeft", go).At(-0.3f, 0.5f).transform, Obj("ShotRight", go).At(0.3f, 0.5f).transform };
			w.fireRate = 0.25f;
			w.delay = 0.1f;
		});
		// Player1 to Player3 each get their own bullet, whose type is (Bullet_type)i: the enum's
		// first three values, in order.
		var players = Many(3, i => {
			var go = Obj("Player" + (i + 1), prefabs, tag: "Player");
			Add<Collider>(go);
			// NewBest, RocketEffect and ShockWave start inactive; RocketLine is active itself but
			// sits under the inactive RocketEffect.
			var best = Obj("NewBest", go, false);
			Add<AnimalEvent>(best);
			var rocket = Obj("RocketEffect", go, false);
			Add<Collider>(Obj("RocketLine", rocket, tag: "RocketLine"));
			Obj("ShockWave", go, false);
			Add<PlayerController>(go, p => {
				// Only xMin and xMax are set, giving x bounds from -2.5 to 2.5.
				p.boundary = new Boundary { xMin = -2.5f, xMax = 2.5f };
				p.speed = 10;
				p.matchingTag = "Enemy";
				p.newbesteffect = best;
				p.RocketEffect = rocket;
			});
			weapon(go, bullet("Player" + (i + 1) + "Bullet", (Bullet_type)i));
			return go.transform;
		});
		var pets = Many(4, i => {
			var go = Obj("Pet" + (i + 1), prefabs);
			Add<PetController>(go);
			// Pet bullets take PetGeneral and the three enum values after it, one per pet.
			weapon(go, bullet("Pet" + (i + 1) + "Bullet", Bullet_type.PetGeneral + i));
			return go.transform;
		});
		// Makes an enemy template tagged Enemy, whose EnemyDefine gets the int passed in as its
		// tag field, the shared Explosion template and its own SpriteRenderer.
		Func<string, int, GameObject> enemy = (name, tag) => {
			var go = Obj(name, prefabs, tag: "Enemy");
			Add<Collider>(go);
			Add<EnemyDefine>(go, e => {
				e.tag = tag;
				e.matchingTag = "Bullet";
				e.ExplosionPrefa = explosion.transform;
				e.freezeColor = new Color(0.5f, 0.8f, 1);
				e.EnemySprite = Add<SpriteRenderer>(go);
				e.ScrollSpeed = -2;
				e.RushScrollSpeed = -6;
				e.SlowScrollSpeed = -0.5f;
			});
			return go;
		};
		// Enemy0 to Enemy7 get tags 0 to 7, and BoomEnemy gets 8.
		var enemies = Many(8, i => enemy("Enemy" + i, i).transform);
		var boom = enemy("BoomEnemy", 8).transform;
		var drop = Obj("DropEnemy", prefabs, tag: "Enemy");
		Add<Collider>(drop);
		Add<DropMonster>(drop, d => {
			// DropEnemy does not go through the enemy lambda: it carries DropMonster, an inactive
			// WarningLine child and its own speeds.
			d.WarningLine = Obj("WarningLine", drop, false);
			d.moveSpeed = 2;
			d.ScrollSpeed = -4;
			d.RushScrollSpeed = -8;
		});
		var pickups = Many(9, i => {
			// The index picks the type, and the object is named by its ToString; for example, i =
			// 0 gives Coin and i = 8 gives Box.
			var type = new[] { Item_type.Coin, Item_type.GemRed, Item_type.GemGreen, Item_type.DoubleShot, Item_type.GemBlue,
				Item_type.Magnet, Item_type.Invincible, Item_type.Laser, Item_type.Box }[i];
			var go = Obj(type.ToString(), prefabs, tag: "Item");
			Add<Collider>(go);
			Add<ItemDefine>(go, d => {
				d.item_type = type;
				d.matchingTag = "Player";
				d.DropSpeed = 2;
			});
			return go.transform;
		});
		// Line is a template under Prefabs, and HonorPanel's Line field receives its transform
		// further down.
		var line = Obj("Line", prefabs);
		Add<ChangeItem>(line, c => {
			c.title = Label("Title", line);
			c.ViewButton = Obj("View", line);
			c.AwardButton = Obj("Award", line);
		});

		// The world: the camera with the game's managers, spawners, the rush line and the boundary.
		var rush = Obj("RushBoundry", active: false, tag: "RushBoundry");
		Add<Collider>(rush);
		var boundary = Obj("Boundary");
		Add<Collider>(boundary);
		Add<DespawnByBoundary>(boundary);
		var spawners = Obj("Spawners");
		var playerSpawner = Obj("Player", spawners).At(0, -3);
		var leftPet = Obj("LeftPet", spawners).At(-1, -4);
		var rightPet = Obj("RightPet", spawners).At(1, -4);
		// Enemy spawners are named 0 to 4 and placed at x = i - 2, so spawner 0 sits at x -2 and
		// spawner 4 at x 2, all at z 8.
		var enemySpawners = Many(5, i => Obj(i.ToString(), spawners).At(i - 2, 8).transform);

		// GameController, EnemyManager and ItemManager all share this camera object.
		var camera = Obj("Camera", tag: "MainCamera").At(0, 0);
		Add<Camera>(camera);
		var ui = Obj("UI");

		// The main panel.
		var main = Obj("MainPanel", ui);
		var characters = Obj("Characters", main);
		var buttons = Many(3, i => Obj((i + 1).ToString(), characters));
		var buy = Obj("Buy", main);
		var controller = Add<GameController>(camera, g => {
			g.MainPanel = main;
			// Only the second and third character buttons get a UIButton, while all three get a
			// UI2DSprite for characters_content.
			g.characters = new[] { Add<UIButton>(buttons[1]), Add<UIButton>(buttons[2]) };
			g.characters_content = buttons.Select(b => Add<UI2DSprite>(b)).ToArray();
			g.buyCharacterButton = new[] { Obj("2", buy), Obj("3", buy) };
			g.SelectColor = Color.white;
			g.NotSelectColor = new Color(0.5f, 0.5f, 0.5f);
			g.NoCoin = Obj("NoCoin", main);
			Add<TweenAlpha>(g.NoCoin, t => t.value = 0);
			g.sound = Add<UIToggle>(Obj("Sound", main));
			g.music = Add<UIToggle>(Obj("Music", main));
			// OptionPanel is created inside this setter, under UI and inactive, and is reused as
			// the OptionButton's target.
			g.OptionPanel = Obj("OptionPanel", ui, false);
			g.playerSpawner = playerSpawner.transform;
			g.LeftPetSpawner = leftPet.transform;
			g.RightPetSpawner = rightPet.transform;
			g.players = players;
			g.pets = pets;
			g.CameraShakeStrenght = new Vector3(0.3f, 0, 0.3f);
			g.RushBoundry = rush;
		});
		// MainPanelController gets the GameController that Add returned above.
		Add<MainPanelController>(main, m => m.gameController = controller);
		Add<EnemyManager>(camera, m => {
			m.enemySpawner = enemySpawners;
			m.enemys = enemies;
			m.boomEnemy = boom;
			m.dropEnemy = drop.transform;
		});
		Add<ItemManager>(camera, m => m.items = pickups);

		// The game panel with its backdrop, labels, item buttons and over-rush bar.
		var game = Obj("GamePanel", ui, false);
		Add<GamePanelController>(game);
		var map = Obj("Map", game);
		Add<MapScroll>(map, m => {
			m.Backgrounds = new[] { Art("background1"), Art("background2") };
			// There are two background renderers, the second placed 8 units further along z.
			m.BackgroundRenderer = new[] { Add<SpriteRenderer>(Obj("Background1", map).At(0, 0)), Add<SpriteRenderer>(Obj("Background2", map).At(0, 8)) };
			// These labels are children of GamePanel, not of Map.
			m.mapscrolldistance = Label("Distance", game);
			m.numScoreLabel = Label("Score", game);
			m.CoinLabel = Label("Coin", game);
		});
		var items = Obj("Items", game);
		// GameController's remaining panel fields are set after its Add returned, once the objects
		// they point at exist; the four item objects start inactive.
		controller.Items = new[] { "item_sprint1500", "item_sprint3000", "item_bat", "item_partner" }.Select(n => Obj(n, items, false)).ToArray();
		controller.OverRushProgress = Add<UIProgressBar>(Obj("OverRushProgress", game, false));
		controller.GamePanel = game;
		controller.RocketNumber = Label("RocketNumber", game);
		controller.ClockNumber = Label("ClockNumber", game);
		controller.pausePanel = Obj("PausePanel", ui, false);

		// The game-over panel.
		var over = Obj("GameOverPanel", ui, false);
		Add<GameOverPanel>(over, p => {
			p.character = Sprite2D("Character", over);
			p.CharacterSprite = Many(3, i => Art("character" + (i + 1)));
			p.distance = Label("Distance", over);
			p.score = Label("Score", over);
			p.Gold = Label("Gold", over);
			p.leftPet = Sprite2D("LeftPet", over);
			p.rightPet = Sprite2D("RightPet", over);
			p.coinnumlabel = Label("Coins", over);
		});
		controller.GameOverPanel = over;

		// The shop with its ten items, the reward box and the random pet.
		var shop = Obj("ShopPanel", ui, false);
		var shopItems = Obj("Items", shop);
		var descriptions = Obj("Descriptions", shop);
		var randomPet = Obj("RandomPetPanel", shop, false);
		Add<PetRandom>(randomPet, r => {
			// Pet sprites are loaded from Resources; the as cast leaves an entry null when nothing
			// loads or the asset is not a Sprite.
			r.Pets = Many(4, i => Resources.Load("pet/selectpet_" + (i + 1), typeof(Sprite)) as Sprite);
			r.petSprite = Sprite2D("Pet", randomPet);
		});
		var rewardBox = Obj("RewardBox", shop, false);
		Add<ShopPanelController>(shop, s => {
			s.totalCoin = Label("TotalCoin", shop);
			s.frame = Obj("Frame", shop).transform;
			// Ten shop items sit in rows of five, at x = i % 5 and z = -(i / 5), so item 7 lands
			// at (2, 0, -1).
			s.items = Many(10, i => Obj(i.ToString(), shopItems).At(i % 5, -(i / 5)).transform);
			s.descriptions = Many(10, i => Obj(i.ToString(), descriptions));
			s.bulletSprite = Sprite2D("Bullet", shop);
			// Count labels exist only on items 0 to 5, 7 and 9, eight in all, each a child named
			// Count of its item; past index 5, countLabels[k] does not belong to item k.
			s.countLabels = new[] { 0, 1, 2, 3, 4, 5, 7, 9 }.Select(i => Label("Count", s.items[i].gameObject)).ToArray();
			s.itemPriceLabel = Label("Price", shop);
			s.RandomPetPanel = randomPet;
			s.itemsTexture = "rocket sprint1500 sprint3000 clock bat partner petfood".Split(' ').Select(n => new Texture { name = n }).ToArray();
			s.RewardBox = rewardBox;
			s.RewardBoxItem = Add<UITexture>(Obj("Item", rewardBox));
		});
		controller.ShopPanel = shop;

		// The profile with the nest purchase and the pet picker.
		var profile = Obj("ProfilePanel", ui, false);
		var picker = Obj("SelectPet", profile, false);
		var pickerController = Add<SelectPetPanelController>(picker, p => {
			// Five pet slots sit at x 0 to 4 under the inactive SelectPet object.
			p.pets = Many(5, i => Add<UI2DSprite>(Obj(i.ToString(), picker).At(i, 0)));
			p.frame = Obj("Frame", picker, false).transform;
		});
		// ProfilePanelController gets the picker object as SelectPet and its controller as
		// selectpet.
		Add<ProfilePanelController>(profile, p => {
			p.CharacterSprite = Many(3, i => Art("character" + (i + 1)));
			p.bulletLevelLab = Label("BulletLevel", profile);
			p.character = Sprite2D("Character", profile);
			p.bullet = Sprite2D("Bullet", profile);
			p.leftpet = Sprite2D("LeftPet", profile);
			p.rightpet = Sprite2D("RightPet", profile);
			p.addPetNest = Obj("AddPetNest", profile, false);
			p.SelectPet = picker;
			p.NoCoin = Obj("NoCoin", profile);
			Add<TweenAlpha>(p.NoCoin, t => t.value = 0);
			p.selectpet = pickerController;
			p.coinLabel = Label("Coins", profile);
			p.bestList = Many(9, i => Label("Best" + i, profile));
		});

		// Honor, its award panel, the more panel, the language popup and the small parts.
		var honor = Obj("HonorPanel", ui, false);
		Add<HonorPanel>(honor, h => {
			h.experience = Obj("Experience", honor);
			// Experience starts active with its toggle on, while Skills starts inactive.
			h.skills = Obj("Skills", honor, false);
			h.experienceGrid = Add<UIGrid>(h.experience);
			h.skillsGrid = Add<UIGrid>(h.skills);
			h.exp = Add<UIToggle>(Obj("ExperienceToggle", honor), t => t.value = true);
			h.ski = Add<UIToggle>(Obj("SkillsToggle", honor));
			h.Line = line.transform;
		});
		// AwardPanel is active but has its UIPanel component disabled.
		var award = Obj("AwardPanel", ui, tag: "AwardPanel");
		Add<AwardPanelController>(award, a => {
			a.AwardCoin = Label("AwardCoin", award);
			a.getAwardButton = Add<UIButton>(Obj("GetAward", award));
			a.DoneButton = Add<UIButton>(Obj("Done", award));
			a.APanel = Add<UIPanel>(award, p => p.enabled = false);
		});
		var more = Obj("More", ui);
		var morePanel = Obj("MorePanel", more, false);
		var pages = Obj("Pages", morePanel);
		var dots = Obj("Dots", morePanel);
		Add<MorePanelController>(more, m => {
			m.MoreUICenter = Add<UICenterOnChild>(pages);
			// Each pass makes one page and one dot with the same name, 1 to 3; only the first dot
			// defaults to ON.
			m.dotToggles = Many(3, i => {
				Obj((i + 1).ToString(), pages);
				var dot = Obj((i + 1).ToString(), dots);
				return Add<ToggleScripte>(dot, t => {
					t.ToggleOn = Obj("On", dot);
					t.ToggleOff = Obj("Off", dot);
					t.DefaultStates = i == 0 ? ToggleStates.ON : ToggleStates.OFF;
				});
			});
			m.MorePanel = morePanel;
		});
		var language = Obj("Language", ui);
		Add<UIPopupList>(language);
		Add<LanguageSelection>(language);
		// The button's target is the OptionPanel created in GameController's setter.
		Add<UIButtonActivate>(Obj("OptionButton", ui), b => b.target = controller.OptionPanel);
		Add<UIController>(Obj("UIController", ui));
		Add<EnemyScroll>(Obj("EnemyScroll"));
	}
}

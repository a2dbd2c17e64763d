// The host's part of Unity: the game's two levels built as their scenes would be, with the objects,
// the game's components and their inspector fields; art is blank placeholders. Public, so that the
// tests load the same levels.
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public const int BulletLayer = 8;

	// The scene's objects that a button, the player or a test reaches.
	public static LogoManager logo;
	public static MenuManager menus;
	public static Display display;
	public static GunManager guns;
	public static EndlessWaveManager waves;
	public static PropsManager props;
	public static IAPManager store;
	public static UIWidget crosshair;

	public static void Register(){
		Host.Register("Logo", Logo);
		Host.Register("Game", Game);
	}

	public static void Logo(){
		Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
		logo = Make("Logo").AddComponent<LogoManager>();
		logo.myAudio = logo.gameObject.AddComponent<AudioSource>();
		logo.logoSound = new AudioClip { name = "Logo", length = 2.5f };
		logo.nextLevelName = "Game";
	}

	public static void Game(){
		GameObject player = Make("Player", null, "Player");
		player.AddComponent<Collider>();
		player.AddComponent<Animator>();
		player.AddComponent<Player>();
		player.AddComponent<PlayerAnim>();
		Transform camera = Make("Main Camera", player.transform, "MainCamera").transform;
		camera.gameObject.AddComponent<Camera>();
		// The ground is far ahead, so a shot that hits nothing else hits it.
		Make("Ground", null, "Ground", new Vector3(0, 0, 300)).AddComponent<Collider>().radius = 100;

		Transform ui = Make("UI Root").transform;
		menus = ui.gameObject.AddComponent<MenuManager>();
		foreach (FieldInfo field in typeof(MenuManager).GetFields()){
			if (field.FieldType == typeof(PanelControl)) field.SetValue(menus, Make(field.Name, ui).AddComponent<PanelControl>());
		}
		crosshair = Make("Crosshair", menus.playingMenu.transform).AddComponent<UIWidget>();
		Make("Crosshair Control").AddComponent<CrosshairControl>().crosshair = crosshair;

		display = Make("Display").AddComponent<Display>();
		display.labelParentGamePlaying = Make("Labels", menus.playingMenu.transform).transform;
		display.addBulletParent = Make("Add Bullet", menus.playingMenu.transform).transform;
		display.addGrenadeParent = Make("Add Grenade", menus.playingMenu.transform).transform;
		display.labelParentWeapon = Make("Labels", menus.weaponMenu.transform).transform;
		display.addCoinsParent = Make("Add Coins", menus.weaponMenu.transform).transform;
		display.bloodSplatter = Prefab("Blood Splatter").transform;
		display.textLabel = Prefab("Text").transform;
		Make("Label", display.textLabel).AddComponent<UILabel>();
		display.waveLabel = Prefab("Wave").transform;
		Make("Label", display.waveLabel).AddComponent<UILabel>();
		display.powerUp = Prefab("Power Up").transform;
		display.clickToAdd = Prefab("Click To Add", "ClickToAdd").transform;
		display.clickToAdd.gameObject.AddComponent<HintControl>();
		display.panelNotEnoughCoins = Prefab("Not Enough Coins").transform;

		Make("Game Manager").AddComponent<GameManager>();
		Make("Data Manager").AddComponent<DataManager>();
		Make("Touch Manager").AddComponent<TouchManager>();
		Make("AD").AddComponent<AD>();
		store = Make("IAP Manager").AddComponent<IAPManager>();

		// The gun manager comes before the guns: its Start puts one in hand before theirs run.
		guns = Make("Gun Manager").AddComponent<GunManager>();
		guns.gunDatas = new GunData[] {
			Data("Pistol", 0, new Vector2(5, 10), new Vector2(1, 3), new Vector2(2, 1), new Vector2(30, 50)),
			Data("Shotgun", 1500, new Vector2(2, 4), new Vector2(3, 7), new Vector2(3, 1.5f), new Vector2(8, 16)),
		};
		Bullet bullet = Prefab("Bullet", "Bullet").AddComponent<Bullet>();
		bullet.gameObject.layer = BulletLayer;
		bullet.gameObject.AddComponent<Collider>().radius = 0.2f;
		bullet.speed = 30;
		bullet.lifeTime = 2;
		bullet.bloodSplash = Effect("Blood");
		bullet.hitEffect = Effect("Sparks");
		guns.guns = new Gun[] { Gun<Gun>("Pistol", camera, bullet), Gun<GunShotgun>("Shotgun", camera, bullet) };
		Grenade grenade = Prefab("Grenade").AddComponent<Grenade>();
		grenade.fireExplosion = Prefab("Explosion");
		grenade.waitingTime = 1;
		guns.grenade = grenade.transform;
		guns.throwPoint = Make("Throw Point", camera, null, new Vector3(0, 0, 1)).transform;

		waves = Make("Wave Manager").AddComponent<EndlessWaveManager>();
		GameObject zombie = Prefab("Zombie", "Zombie");
		zombie.AddComponent<Collider>();
		zombie.AddComponent<Rigidbody>();
		zombie.AddComponent<Animator>();
		Zombie zombieScript = zombie.AddComponent<Zombie>();
		zombieScript.health = 3;
		zombieScript.damage = 1;
		zombieScript.scoreValue = 10;
		waves.zombies = new Transform[] { zombie.transform };
		// One spawn point in front of the player, facing it, and one at the player.
		Transform front = Make("Spawn Point", null, null, new Vector3(0, 0, 10)).transform;
		front.forward = new Vector3(0, 0, -1);
		waves.spawnPoints = new Transform[] { front, Make("Spawn Point", null, null, Vector3.zero).transform };

		props = Make("Props Manager").AddComponent<PropsManager>();
		PropsAddCoin coins = Prop<PropsAddCoin>("Coins");
		coins.addCount = 50;
		PropsAddGrenade grenades = Prop<PropsAddGrenade>("Grenades");
		grenades.addCount = 1;
		// The last prop is the most common drop.
		props.props = new Transform[] { coins.transform, grenades.transform, Prop<PropsAddHealth>("Health").transform, Prop<PropsAddBullet>("Bullets").transform };
	}

	static GameObject Make(string name, Transform parent = null, string tag = null, Vector3 position = default(Vector3)){
		GameObject made = new GameObject(name);
		made.tag = tag ?? made.tag;
		made.transform.parent = parent;
		made.transform.localPosition = position;
		return made;
	}

	// A prefab: an inactive object, kept out of the running scene.
	static GameObject Prefab(string name, string tag = null){
		GameObject prefab = Make(name, null, tag);
		prefab.SetActive(false);
		return prefab;
	}

	static Transform Effect(string name){
		GameObject effect = Prefab(name + " Effect");
		effect.AddComponent<ParticleEmit>();
		Make(name, effect.transform).AddComponent<ParticleEmitter>();
		return effect.transform;
	}

	static T Prop<T>(string name) where T : PropsBase {
		GameObject prop = Prefab(name, "Props");
		prop.AddComponent<Collider>();
		return prop.AddComponent<T>();
	}

	static GunData Data(string gunName, int price, Vector2 fireRate, Vector2 damage, Vector2 reloading, Vector2 magzine){
		GunData data = Make(gunName + " Data", guns.transform).AddComponent<GunData>();
		data.gunName = gunName;
		data.price = price;
		data.totalLevel = 5;
		data.fireRateRange = fireRate;
		data.damageRange = damage;
		data.reloadingRange = reloading;
		data.magzineRange = magzine;
		foreach (FieldInfo field in typeof(GunData).GetFields()){
			if (field.FieldType == typeof(UILabel)) field.SetValue(data, Make(field.Name, data.transform).AddComponent<UILabel>());
		}
		return data;
	}

	static Gun Gun<T>(string name, Transform camera, Bullet bullet) where T : Gun {
		Gun gun = Make(name, camera).AddComponent<T>();
		gun.layerMask.value = ~(1 << BulletLayer);
		gun.bullet = bullet.transform;
		gun.spawnPoint = Make("Spawn Point", gun.transform, null, new Vector3(0, 0, 1)).transform;
		Make("Muzzle Flash", gun.transform).AddComponent<ParticleSystem>();
		Make("Light", gun.transform).AddComponent<Light>().enabled = false;
		return gun;
	}
}

/*
 * Each test loads a scene through GameTest, often starts play, then either calls a game method
 * directly or advances simulated time with Program.Run, and checks the game's statics, the pool's
 * spawned set and the console. After a direct call such as Fire, ReduceHealth or DoBuy the asserts
 * follow at once, while timed effects are bracketed by one run just short of the expected moment
 * and one just past it. Sounds, particle bursts, alerts, purchases and ads show only as lines the
 * stubs print, so many asserts search Log. A second Load in one test goes through Host.Load, not
 * GameTest's fresh start, so it sees what the first stored, as the license and shop tests rely on.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// One test a job, as the player, a button or Unity would do it.
public class JobTests : GameTest {
	/// <summary>
	/// The first half keeps the logo sound at its loaded length and expects the switch to Game
	/// between 2.4 s and 2.6 s; the second makes the sound 10 s long, so only the 4 s limit can end
	/// the logo.
	/// </summary>
	[Fact]
	public void LogoPlaysItsSoundThenLoadsGameWhenItEndsOrAfter4s(){
		Host.Load("Logo");
		Program.Run(2.4f);
		Assert.Contains("Sound: Logo", Log);
		Assert.Equal("Logo", Application.loadedLevelName);
		Program.Run(0.2f);
		Assert.Equal("Game", Application.loadedLevelName);

		Host.Load("Logo");
		// Set after Host.Load on the clip the scene holds, so the logo's AudioSource reports
		// isPlaying for 10 s.
		Scenes.logo.logoSound.length = 10;
		Program.Run(3.9f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Program.Run(0.2f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	/// <summary>
	/// The second Load opening on MainMenu shows the agreement was stored and read back, since
	/// nothing clears PlayerPrefs in between.
	/// </summary>
	[Fact]
	public void NewPlayerAgreesOnceAndMenusShowOnePanel(){
		Load();
		Assert.Equal(MenuState.WelcomMenu, MenuManager.currentState);
		Assert.True(Scenes.menus.welcomeMenu.Showed);
		MenuManager.AgreeLicense();
		Assert.True(Scenes.menus.mainMenu.Showed);
		Assert.False(Scenes.menus.welcomeMenu.Showed);

		Load();
		Assert.Equal(MenuState.MainMenu, MenuManager.currentState);
		MenuManager.EnterMenuState(MenuState.WeaponMenu);
		Assert.Equal(MenuState.MainMenu, MenuManager.lastState);
		// Reads every public PanelControl field of MenuManager off the scene's menus object and
		// keeps the shown ones, so exactly one panel, weaponMenu, may be showing after the switch.
		Assert.Equal(new[] { "weaponMenu" }, typeof(MenuManager).GetFields().Where(f => f.FieldType == typeof(PanelControl) && ((PanelControl)f.GetValue(Scenes.menus)).Showed).Select(f => f.Name));
	}

	[Fact]
	public void StartGameRunsWaveOne(){
		Load();
		Play();
		Assert.Equal(GameState.GameRunning, GameManager.currentState);
		Assert.Equal(MenuState.GamePlayingMenu, MenuManager.currentState);
		// The wave banner is found by its exact text among all labels under the playing HUD.
		Assert.Contains(Scenes.display.labelParentGamePlaying.GetComponentsInChildren<UILabel>(), label => label.text == "wAvE 1");
		// Both the manager's count and the tagged objects must say 2, so spawned zombies are
		// counted and tagged alike.
		Assert.Equal(2, ZombieManager.ZombieCount);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Zombie").Length);
	}

	[Fact]
	public void FingerDownFiresAtTheFireRateAndLiftedStops(){
		Load();
		Play();
		Gun gun = GunManager.myGun;
		// A finger held for 1 s must fire 5 or 6 shots; every shot takes one round from both the
		// magazine and the total and prints one "Sound: Pistol" line.
		Input.touchCount = 1;
		Program.Run(1);
		int shots = DataManager.shootBullet;
		Assert.InRange(shots, 5, 6);
		Assert.Equal(30 - shots, gun.BulletInMagzine);
		Assert.Equal(999 - shots, gun.TotalBulletCount);
		Assert.Equal(PlayerState.Fire, Player.state);
		Assert.Equal(shots, Log.Split('\n').Count(line => line.Trim() == "Sound: Pistol"));
		Assert.True(gun.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.True(gun.GetComponentInChildren<Light>().enabled);
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		Assert.NotEmpty(bullets);
		// Each bullet must have moved forward past z = 1 by the end of the second.
		Assert.All(bullets, bullet => Assert.True(bullet.transform.position.z > 1));

		Input.touchCount = 0;
		Program.Run(0.1f);
		// With the finger lifted, 0.1 s more must add no shot and turn the muzzle flash and its
		// light off.
		Assert.Equal(shots, DataManager.shootBullet);
		Assert.Equal(PlayerState.Idle, Player.state);
		Assert.False(gun.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(gun.GetComponentInChildren<Light>().enabled);
	}

	[Fact]
	public void CrosshairIsRedOnAZombieOrAPropOnly(){
		Load();
		// Only Load, no Play: green with nothing ahead, red for a zombie 10 ahead on the aim line,
		// not red once it is despawned, red again for a prop at the same spot.
		Assert.Equal(Color.green, Scenes.crosshair.color);
		Transform zombie = Spawn(Scenes.waves.zombies[0], 0, 10);
		Program.Run(0.1f);
		Assert.Equal(Color.red, Scenes.crosshair.color);
		PoolManager.Pools["Pool"].Despawn(zombie);
		Program.Run(0.1f);
		Assert.False(CrosshairControl.isRed);
		Spawn(Scenes.props.props[0], 0, 10);
		Program.Run(0.1f);
		Assert.True(CrosshairControl.isRed);
	}

	[Fact]
	public void HitsTakeTheGunsDamageAndTheLastOneKills(){
		Load();
		Play();
		// ZombieAt needs exactly one zombie at z = 10, as Single throws otherwise; health 2 after
		// one shot and death on the third fit a start of 3 and 1 damage a shot.
		Zombie zombie = ZombieAt(10);
		GunManager.myGun.Fire();
		Assert.Equal(2, zombie.health);
		Assert.True(Plays(zombie, "Hitten"));
		Assert.Equal(1, DataManager.hitBullet);
		GunManager.myGun.Fire();
		GunManager.myGun.Fire();
		Assert.True(Plays(zombie, "Over"));
		Assert.Equal(10, DataManager.score);
		Assert.Equal(1, DataManager.killedZombie);
		Assert.Equal(1, ZombieManager.ZombieCount);
		// The dead zombie stays spawned while its death plays and must be despawned between 2.9 s
		// and 3.1 s.
		Program.Run(2.9f);
		Assert.True(Spawned(zombie.transform));
		Program.Run(0.2f);
		Assert.False(Spawned(zombie.transform));
	}

	[Fact]
	public void EmptyMagazineReloadsFromTheTotalAndNoBulletsAskForMore(){
		Load();
		Play();
		Gun gun = GunManager.myGun;
		// The last round empties the magazine and starts a 2 s reload; the total counts rounds in
		// the magazine too, so it goes 999 to 998 while the magazine refills to 30.
		gun.BulletInMagzine = 1;
		gun.Fire();
		AssertReloadTakes(gun, 2);
		Assert.Equal(30, gun.BulletInMagzine);
		Assert.Equal(998, gun.TotalBulletCount);

		// With no rounds in total, Fire only clicks and shows the add-bullets hint tagged
		// ClickToAdd.
		gun.TotalBulletCount = 0;
		gun.Fire();
		Assert.Contains("Sound: Gun_Empty", Log);
		Assert.NotNull(GameObject.FindGameObjectWithTag("ClickToAdd"));
	}

	[Fact]
	public void ShotgunHitsEveryZombieWithin03OfItsLine(){
		Load();
		// 1500 coins pay for the gun in slot 1, the shotgun, which must be bought before EquipGun
		// takes it.
		DataManager.AddCoin(1500);
		bool bought;
		Scenes.guns.gunDatas[1].Buy(out bought);
		GunManager.EquipGun(1);
		Program.Run(0.1f);
		// A zombie's collider is 0.5 round, so 0.8 from the line is the edge.
		Zombie[] zombies = new[] { Spawn(Scenes.waves.zombies[0], 0, 12), Spawn(Scenes.waves.zombies[0], 0.75f, 8), Spawn(Scenes.waves.zombies[0], 0.85f, 10) }
			.Select(t => t.GetComponent<Zombie>()).ToArray();
		// The aim line runs along x = 0: the zombies at 0 and 0.75 lie inside 0.8 and lose all 3
		// health, the one at 0.85 is missed.
		Program.Run(0.1f);
		GunManager.myGun.Fire();
		Assert.Equal(2, DataManager.hitBullet);
		Assert.Equal(new[] { 0f, 0f, 3f }, zombies.Select(z => z.health));
	}

	[Fact]
	public void ZombieAtThePlayerAttacksAndHealthGoneEndsTheGame(){
		Load();
		Host.Frame(16);
		Play();
		// The wave zombie at z = 0 is already at the player and attacking when play starts.
		Assert.True(Plays(ZombieAt(0), "Attack"));
		DataManager.health = 2;
		// Its hit must land between 0.3 s and 0.6 s, taking 1 health and leaving a blood splatter
		// under the HUD.
		Program.Run(0.3f);
		Assert.Equal(2, DataManager.health);
		Program.Run(0.3f);
		Assert.Equal(1, DataManager.health);
		Assert.True(Under(Scenes.display.labelParentGamePlaying, "Blood Splatter(Clone)"));
		// Killed before its hit lands, a zombie does no harm.
		Zombie killed = Spawn(Scenes.waves.zombies[0], 0, 0).GetComponent<Zombie>();
		Program.Run(0.3f);
		killed.ReduceHealth(100);
		Program.Run(0.4f);
		Assert.Equal(1, DataManager.health);

		// One more hit at 1 health must end the game within 0.7 s, opening the game-over menu and
		// asking for a full-screen ad.
		DataManager.health = 1;
		Spawn(Scenes.waves.zombies[0], 0, 0);
		Program.Run(0.7f);
		Assert.Equal(GameState.GameOver, GameManager.currentState);
		Assert.Equal(MenuState.GameOverMenu, MenuManager.currentState);
		Assert.Contains("Show Full Screen AD", Log);
	}

	[Fact]
	public void LastZombieDownStartsTheNextWaveAndPowersUpTheGun(){
		Load();
		Play();
		// No Program.Run follows: killing every tagged zombie must start wave 2 inside the
		// ReduceHealth calls.
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Zombie")) zombie.GetComponent<Zombie>().ReduceHealth(100);
		Assert.Equal(2, EndlessWaveManager.currentWave);
		Assert.Contains(Scenes.display.labelParentGamePlaying.GetComponentsInChildren<UILabel>(), label => label.text == "wAvE 2");
		Assert.True(Under(Scenes.display.labelParentGamePlaying, "Power Up(Clone)"));
		// The power-up raises the magazine from 30 to 31, and wave 2 brings 4 zombies.
		Assert.Equal(31, GunManager.myGun.Magzine);
		Assert.Equal(4, ZombieManager.ZombieCount);

		// From wave 9, NextWave must add 15 to the 4 still standing, making 19.
		EndlessWaveManager.currentWave = 9;
		EndlessWaveManager.NextWave();
		Assert.Equal(4 + 15, ZombieManager.ZombieCount);
	}

	[Fact]
	public void ShotPropsWorkAndPropsLeftAloneGoBackAfter10s(){
		// No Play here; each prop spawned 10 ahead takes one shot and must be despawned by it.
		// Four props give 100 - 4 + 20 = 116 rounds, 5 + 2 = 7 health, 50 coins and 1 grenade.
		Load();
		Gun gun = GunManager.myGun;
		gun.TotalBulletCount = 100;
		DataManager.health = 5;
		int coins = DataManager.coins, grenades = DataManager.grenadeCount;
		foreach (Transform prefab in Scenes.props.props){
			Transform prop = Spawn(prefab, 0, 10);
			gun.Fire();
			Assert.False(Spawned(prop));
		}
		Assert.Equal(coins + 50, DataManager.coins);
		Assert.Equal(grenades + 1, DataManager.grenadeCount);
		Assert.Equal(7, DataManager.health);
		Assert.Equal(100 - 4 + 20, gun.TotalBulletCount);
		Assert.Contains("Sound: Pickup_Coins", Log);
		Assert.Contains("Sound: Pickup_Health", Log);

		// A prop off the aim line at x = 5 is left alone and must go back to the pool between 9.9
		// s and 10.1 s.
		Transform left = Spawn(Scenes.props.props[0], 5, 10);
		Program.Run(9.9f);
		Assert.True(Spawned(left));
		Program.Run(0.2f);
		Assert.False(Spawned(left));
	}

	[Fact]
	public void GrenadeHitsTheZombiesWithinItsRadius(){
		Load();
		Play();
		// At z = 20 this zombie is out of the grenade's reach: the blast, between 0.9 s and 1.1 s,
		// kills the two wave zombies and leaves it at 3.
		Zombie far = Spawn(Scenes.waves.zombies[0], 0, 20).GetComponent<Zombie>();
		GunManager.ThrowGrenade();
		// The grenade is taken from the count at the throw, before the blast.
		Assert.Equal(2, DataManager.grenadeCount);
		Program.Run(0.9f);
		Assert.Equal(0, DataManager.killedZombie);
		Program.Run(0.2f);
		Assert.Equal(2, DataManager.killedZombie);
		Assert.Equal(3, far.health);

		// At 0 grenades a throw must leave the count at 0 and show the add-grenades hint instead.
		DataManager.AddGrenadeCount(-2);
		GunManager.ThrowGrenade();
		Assert.Equal(0, DataManager.grenadeCount);
		Assert.NotNull(GameObject.FindGameObjectWithTag("ClickToAdd"));
	}

	[Fact]
	public void ShopBuysUpgradesAndEquipsAGunAndKeepsIt(){
		Load();
		// Buying with no coins fails and shows the not-enough-coins notice under the weapon panel,
		// and equipping the unbought slot 1 keeps gun 0.
		GunData shotgun = Scenes.guns.gunDatas[1];
		bool done;
		shotgun.Buy(out done);
		Assert.False(done);
		Assert.True(Under(Scenes.display.labelParentWeapon, "Not Enough Coins(Clone)"));
		GunManager.EquipGun(1);
		Assert.Same(Scenes.guns.guns[0], GunManager.myGun);

		// 1600 coins: 1500 for the gun and 75 for one damage upgrade leave 25, and the upgrade
		// puts its damage at 4, shown as "4.0".
		DataManager.AddCoin(1600);
		shotgun.Buy(out done);
		Assert.True(done);
		shotgun.UpgradeDamage(out done);
		Assert.Equal(100 - 75, DataManager.coins);
		Assert.Equal("4.0", shotgun.labelDamage.text);
		GunManager.EquipGun(1);
		Assert.Same(Scenes.guns.guns[1], GunManager.myGun);
		Assert.False(Scenes.guns.gunDatas[0].Equiped);
		// Equipping the new gun deactivates the old gun's object and clears its data's Equiped
		// flag.
		Assert.False(Scenes.guns.guns[0].gameObject.activeSelf);
		Assert.Equal(4, GunManager.myGun.Damage);
		Assert.Equal("Buy   1500", shotgun.labelBuyPrice.text);

		// After another Load, the equipped gun and its damage level must come back from
		// PlayerPrefs.
		Load();
		Assert.Equal("Shotgun", GunManager.myGunData.gunName);
		Assert.Equal(1, GunManager.myGunData.LvDamage);
	}

	[Fact]
	public void CoinPacksAddCoinsOnlyWhenPaidInTheGooglePlayBuild(){
		// The purchasing stub declines every purchase unless payNextPurchase is set, so the first
		// DoBuy must log OnPurchaseFailed and add nothing.
		Load(Version.GooglePlay);
		Scenes.store.DoBuy(IAP_PRODUCT.COINS_400);
		Assert.Contains("OnPurchaseFailed", Log);
		Assert.Equal(0, DataManager.coins);

		int[] coins = new int[3];
		bool[] removeAD = new bool[3];
		foreach (IAP_PRODUCT pack in new[] { IAP_PRODUCT.COINS_400, IAP_PRODUCT.COINS_1500, IAP_PRODUCT.COINS_5000 }){
			UnityPurchasing.payNextPurchase = true;
			Scenes.store.DoBuy(pack);
			// Indexing by the enum's value takes the three packs as 0, 1 and 2 in this order;
			// coins add up to 400, 400 + 1500 = 1900 and 1900 + 5000 = 6900, and ads are removed
			// from the 1500 pack on.
			coins[(int)pack] = DataManager.coins;
			removeAD[(int)pack] = AD.removeAD;
		}
		Assert.Equal(new[] { 400, 1900, 6900 }, coins);
		Assert.Equal(new[] { false, true, true }, removeAD);
		Assert.Contains("Alert: Purchasing Successful! You got $400! [OK]", Log);
		Assert.Contains("Sound: Buy_Coins", Log);

		// The LeTang build, Load's default, must leave the store disabled.
		Load();
		Assert.False(Scenes.store.enabled);
	}

	[Fact]
	public void BannerAtTheStartByBuildShownAndHiddenOnRequest(){
		// The GooglePlay build creates its AdMob banner bottom right at load and hides and shows
		// it on request; the LeTang build logs its own banner as shown at 8.
		Load(Version.GooglePlay);
		Assert.Contains("AdMob: banner phone320x50 created at BottomRight", Log);
		AD.HideADBanner();
		Assert.Contains("AdMob: banner hidden", Log);
		AD.ShowADBanner();
		Assert.Contains("AdMob: banner shown", Log);

		Load();
		Assert.Contains("Adunion4Unity: banner shown at 8", Log);
	}

	[Fact]
	public void FullScreenAdsAtMostOnceIn15sFirstToLdadThenOneInFiveAndNoneOnceRemoved(){
		Load();
		// As at the app's start: no full-screen ad shown yet; the first goes nowhere without LDAD.
		FieldInfo firstAdShown = typeof(AD).GetField("firstAdShown", BindingFlags.NonPublic | BindingFlags.Static);
		firstAdShown.SetValue(null, false);
		// LDAD's instance is taken away only for this call and put back in finally, so the rounds
		// below still find it.
		LDADPlugin plugin = LDADPlugin.Instance;
		LDADPlugin.Instance = null;
		Host.Frame(16);
		try {
			AD.ShowFullScreenAD();
		} finally {
			LDADPlugin.Instance = plugin;
		}
		Assert.Contains("LDAD Not Found", Log);
		firstAdShown.SetValue(null, false);
		string shown = "";
		// Each round moves on with Host.Frame(16), asks twice, and records one letter per source
		// logged; "LHHHHLH" means LDAD first, then Heyzap four times, then LDAD again.
		for (int i = 0; i < 7; i++){
			Host.Frame(16);
			ClearLog();
			AD.ShowFullScreenAD();
			AD.ShowFullScreenAD();
			shown += (Log.Contains("LDAD") ? "L" : "") + (Log.Contains("Heyzap") ? "H" : "");
		}
		Assert.Equal("LHHHHLH", shown);

		// With ads removed, a request must print nothing at all.
		AD.removeAD = true;
		Host.Frame(16);
		ClearLog();
		AD.ShowFullScreenAD();
		Assert.Equal("", Log);
	}

	[Fact]
	public void EffectsShowUnderTheHudAndBulletsMakeBloodOrSparks(){
		Load();
		Play();
		Transform labels = Scenes.display.labelParentGamePlaying;
		Display.ShowText("Text", 100);
		Assert.Contains(labels.GetComponentsInChildren<UILabel>(), label => label.text == "Text");
		Display.ShowAddBulletHint();
		Display.ShowAddGrenadeHint();
		// After both hints are asked for, only one ClickToAdd object may exist, and SelfDestroy
		// must remove it.
		GameObject hint = GameObject.FindGameObjectsWithTag("ClickToAdd").Single();
		hint.SendMessage("SelfDestroy");
		Assert.Null(GameObject.FindGameObjectWithTag("ClickToAdd"));

		Transform prefab = Scenes.guns.guns[0].bullet;
		// Three pistol bullets: one at x = 3 off the zombies' line, one at z = 8 in front of the
		// wave zombie at 10, one at z = 199; within 0.2 s the last two must be despawned, with
		// Blood and Sparks logged by their emitters.
		Transform missing = Spawn(prefab, 3, 0), hitting = Spawn(prefab, 0, 8), grounded = Spawn(prefab, 0, 199);
		Program.Run(0.2f);
		Assert.False(Spawned(hitting));
		Assert.False(Spawned(grounded));
		Assert.Contains("Blood emits", Log);
		Assert.Contains("Sparks emits", Log);
		// The bullet that met nothing must be gone 2.2 s after it was spawned.
		Program.Run(2);
		Assert.False(Spawned(missing));
		// A bullet back from the pool has its life again.
		Transform again = Spawn(prefab, 3, 0);
		Program.Run(2.1f);
		Assert.False(Spawned(again));
	}
}

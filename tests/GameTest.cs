using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity games do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the app does, on a fresh run with the example's levels, and reads what the
/// game printed.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly StringWriter console = new StringWriter();
	readonly TextWriter stdout = Console.Out;

	protected GameTest(){
		Console.SetOut(console);
		Host.Fresh();
		Scenes.Register();
	}

	public void Dispose(){
		Console.SetOut(stdout);
	}

	protected void Load(Version version = Version.LeTang){
		AD.adVersion = version;
		AD.bannerShowed = false;
		Host.Load("Game");
		Program.Run(0.1f);
	}

	// As the player: agree, then the start button.
	protected void Play(){
		MenuManager.AgreeLicense();
		GameManager.StartGame();
		Program.Run(0.1f);
	}

	protected string Log { get { return console.ToString(); } }

	protected void ClearLog(){
		console.GetStringBuilder().Clear();
	}

	protected static Transform Spawn(Transform prefab, float x, float z){
		return PoolManager.Pools["Pool"].Spawn(prefab, new Vector3(x, 0, z), Quaternion.identity);
	}

	protected static bool Spawned(Transform instance){
		return PoolManager.Pools["Pool"].IsSpawned(instance);
	}

	protected static Zombie ZombieAt(float z){
		return GameObject.FindGameObjectsWithTag("Zombie").Select(o => o.GetComponent<Zombie>()).Single(zombie => zombie.transform.position.z == z);
	}

	protected static bool Plays(Component animated, string state){
		return animated.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base." + state);
	}

	protected static void AssertReloadTakes(Gun gun, float seconds){
		Assert.True(gun.isReloading);
		Program.Run(seconds - 0.1f);
		Assert.True(gun.isReloading);
		Program.Run(0.2f);
		Assert.False(gun.isReloading);
	}

	protected static bool Under(Transform parent, string name){
		return parent.GetComponentsInChildren<Transform>().Any(t => t.gameObject.name == name);
	}
}

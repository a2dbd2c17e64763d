// The start: the host registers the two levels, starts at Logo and runs frames of 1/30 s, then plays
// as a new player would and prints what came of it.
using System;
using UnityEngine;

public static class Program {
	public const float FrameTime = 1 / 30f;

	public static void Run(float seconds){
		for (float t = 0; t < seconds - 0.001f && !Host.quit; t += FrameTime) Host.Frame(FrameTime);
	}

	static void Say(string what){
		Console.WriteLine();
		Console.WriteLine("== " + what);
	}

	public static void Main(){
		Scenes.Register();
		Say("Level Logo: its sound, then the Game level");
		Host.Load("Logo");
		Run(3);
		Say("Level " + Application.loadedLevelName + ", menu " + MenuManager.currentState + "; the player agrees");
		MenuManager.AgreeLicense();
		Run(0.5f);
		Say("Play, then the start button");
		MenuManager.EnterMenuState(MenuState.GameModeMenu);
		GameManager.StartGame();
		Run(1);
		Say("Wave " + EndlessWaveManager.currentWave + ": " + ZombieManager.ZombieCount + " zombies, one of them at the player");
		Say("A finger on the zombie in front for 3 s");
		Input.touchCount = 1;
		Run(3);
		Input.touchCount = 0;
		Run(0.5f);
		Say("A grenade");
		GunManager.ThrowGrenade();
		Run(3);
		Say("Summary");
		Console.WriteLine("wave " + EndlessWaveManager.currentWave + ", zombies left " + ZombieManager.ZombieCount);
		Console.WriteLine("score " + DataManager.score + ", kills " + DataManager.killedZombie + ", shots " + DataManager.shootBullet + ", hits " + DataManager.hitBullet);
		Console.WriteLine("health " + DataManager.health + ", coins " + DataManager.coins + ", grenades " + DataManager.grenadeCount);
		Console.WriteLine("bullets " + GunManager.myGun.BulletInMagzine + " in the magazine, " + GunManager.myGun.TotalBulletCount + " in all");
		Console.WriteLine("menu " + MenuManager.currentState);
	}
}

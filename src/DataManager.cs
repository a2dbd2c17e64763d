using UnityEngine;

/// <summary>
/// The player's data. Coins and grenades are kept in PlayerPrefs; the rest starts afresh with each
/// game.
/// </summary>
public class DataManager : MonoBehaviour {
	
	public static bool debugging = false;
	
	public static int coins;
	public static int grenadeCount;
	public static float fullHealth = 10;
	public static float health;
	public static int score, killedZombie, hitBullet, shootBullet;
	
	void Awake(){
		coins = PlayerPrefs.GetInt("Coins", 0);
		// A new player starts with three grenades.
		grenadeCount = PlayerPrefs.GetInt("GrenadeCount", 3);
		Reset();
	}
	
	public static void Reset(){
		health = fullHealth;
		score = killedZombie = hitBullet = shootBullet = 0;
	}
	
	public static void AddCoin(int count){
		coins += count;
		PlayerPrefs.SetInt("Coins", coins);
	}
	
	public static void ReduceCoin(int count){
		AddCoin(-count);
	}
	
	public static void AddGrenadeCount(int count){
		grenadeCount += count;
		PlayerPrefs.SetInt("GrenadeCount", grenadeCount);
	}
	
	public static void AddHealth(int count){
		health = Mathf.Clamp(health + count, 0, fullHealth);
	}
	
	public static void ReduceHealth(float count){
		health = Mathf.Clamp(health - count, 0, fullHealth);
		if(health <= 0 && GameManager.currentState == GameState.GameRunning){
			GameManager.GameOver();
		}
	}
	
	public static void AddScore(int count){
		score += count;
	}
	
	public static void AddKilledZombie(int count){
		killedZombie += count;
	}
	
	public static void AddHitBullet(int count){
		hitBullet += count;
	}
	
	public static void AddShootBullet(int count){
		shootBullet += count;
	}
}

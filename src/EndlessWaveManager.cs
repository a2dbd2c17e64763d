using UnityEngine;

public class EndlessWaveManager : MonoBehaviour {
	
	public Transform[] zombies;
	public Transform[] spawnPoints;
	static Transform[] _zombies;
	static Transform[] _spawnPoints;
	
	public static int currentWave;
	
	void Awake(){
		_zombies = zombies;
		_spawnPoints = spawnPoints;
		ZombieManager.WhenZombieIsZero += NextWave;
	}
	
	void OnDestroy(){
		ZombieManager.WhenZombieIsZero -= NextWave;
	}
	
	/// <summary>
	/// Wave n brings 2n zombies, at most ZombieManager.maxZombieCount, taking the spawn points in turn.
	/// </summary>
	public static void NextWave(){
		currentWave++;
		Display.ShowWaveLabel(currentWave);
		if(currentWave > 1){
			GunManager.myGun.PowerUp();
		}
		int count = Mathf.Clamp(currentWave * 2, 0, ZombieManager.maxZombieCount);
		for(int i = 0; i < count; i++){
			Transform spawnPoint = _spawnPoints[i % _spawnPoints.Length];
			PoolManager.Pools["Pool"].Spawn(_zombies[Random.Range(0, _zombies.Length)], spawnPoint.position, spawnPoint.rotation);
			ZombieManager.AddZombieCount();
		}
	}
}

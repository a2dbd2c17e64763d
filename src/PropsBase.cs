/*
 * Base class for pooled pickups. Each one despawns itself ten seconds after spawning unless it is
 * despawned earlier. Work does nothing here.
 */
using UnityEngine;

public class PropsBase : MonoBehaviour {
	
	Transform myTrans;
	
	void Start(){
		myTrans = transform;
	}
	
	void OnSpawned(){
		Invoke("SelfDespawn",10);
	}
	
	void OnDespawned(){
		CancelInvoke();
	}
	
	public virtual void Work () {
	}
	
	void SelfDespawn(){
		// The check avoids despawning a pickup that has already gone back to the pool.
		if(PoolManager.Pools["Pool"].IsSpawned(myTrans)){
			PoolManager.Pools["Pool"].Despawn(myTrans);
		}
	}
}

/*
 * A pooled grenade that plays a throw sound when spawned and explodes after waitingTime. The
 * explosion deals 100 damage to every zombie with a Rigidbody within radius, turns off that body's
 * gravity, and then returns the grenade to the pool.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {

	public GameObject fireExplosion;
	public float radius = 10.0f;
	public float power = 10000.0f;
	public float waitingTime;
	
	private Transform myTrans;
	
	void Start()
	{
		myTrans = transform;
	}
	
	void OnSpawned()
	{
		AudioController.Play("Grenade_Throw");
		Invoke("Bomb", waitingTime);
	}
	
	void OnDespawned()
	{
		// Stops a pending Bomb if the grenade is despawned before it explodes.
		CancelInvoke();
	}
	
	void Bomb()
	{
		AudioController.Play("Grenade_Explosion");
		
		Vector3 explosionPos = myTrans.position;
		Instantiate(fireExplosion, explosionPos, Quaternion.identity);
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
 
		foreach (Collider hit in colliders) 
		{
			Zombie zombie = hit.GetComponent<Zombie>();
			if (hit.GetComponent<Rigidbody>() && zombie)
			{
				zombie.ReduceHealth(100);
				hit.GetComponent<Rigidbody>().useGravity = false ;
			}
		}
		
		PoolManager.Pools["Pool"].Despawn(myTrans);
	}
}

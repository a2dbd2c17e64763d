/*
 * Moves a pooled projectile straight along its own forward axis. It returns to the pool after
 * lifeTime seconds or on its first trigger contact, where it leaves a blood effect on a zombie and
 * a hit effect on anything else.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{

	public float speed;
	public float lifeTime;
	public Transform bloodSplash;
	public Transform hitEffect;
	
	private Transform _myTrans;
	
	void Start()
	{
		_myTrans = transform;
	}
	
	void OnSpawned()
	{
		Invoke("SelfDestroy", lifeTime);
	}
	
	void Update()
	{
		_myTrans.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
	}
	
	
	void OnTriggerEnter (Collider other) 
	{
		// Cancels the SelfDestroy timer started in OnSpawned.
		CancelInvoke();		
		if (other.CompareTag ("Zombie")) 
		{						
			PoolManager.Pools["Pool"].Spawn(bloodSplash, _myTrans.position, Quaternion.identity);
		} 
		else 
		{
			PoolManager.Pools["Pool"].Spawn(hitEffect, _myTrans.position, Quaternion.identity);
		}		
		
		// Both despawn paths check IsSpawned first, so a bullet already back in the pool is not
		// despawned again.
		if (PoolManager.Pools["Pool"].IsSpawned(_myTrans))
		{
			PoolManager.Pools["Pool"].Despawn(_myTrans);
		}
	}
	
	void SelfDestroy()
	{
		if (PoolManager.Pools["Pool"].IsSpawned(_myTrans))
		{
			PoolManager.Pools["Pool"].Despawn(_myTrans);
		}
	}
}

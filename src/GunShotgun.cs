/*
 * Fires a spread shot: it sphere-casts a 0.3-radius ray from the screen center through every
 * collider on layerMask. Each zombie in the path takes full Damage and counts one hit, each prop
 * is triggered and despawned, and ground hits spawn dust.
 */
using UnityEngine;

public class GunShotgun : Gun {
	
	public override void ShootSomething(){
		Vector3 middleScreen = new Vector3(Screen.width / 2f, Screen.height / 2f, 100);
		Ray ray = Camera.main.ScreenPointToRay (middleScreen);
		RaycastHit[] hits = Physics.SphereCastAll(ray,0.3f,Mathf.Infinity, layerMask.value);
		foreach(RaycastHit hit in hits){
			if(hit.collider.CompareTag("Zombie")){
				hit.collider.GetComponent<Zombie>().ReduceHealth(Damage);
				DataManager.AddHitBullet(1);
				PoolManager.Pools["Pool"].Spawn(BloodSplatter,hit.point,Quaternion.identity);
			}
			if(hit.collider.CompareTag("Props")){
				hit.collider.GetComponent<PropsBase>().Work();
				PoolManager.Pools["Pool"].Despawn(hit.collider.transform);
			}
			if(hit.collider.CompareTag("Ground")){
				PoolManager.Pools["Pool"].Spawn(DustSplatter,hit.point,Quaternion.identity);
			}
		}
	}
}

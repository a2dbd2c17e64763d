/*
 * A pickup that, on Work, adds its bullet count to the current gun.
 */
using UnityEngine;

public class PropsAddBullet : PropsBase {

	public int bullet = 20;
	
	public override void Work(){
		base.Work();
		GunManager.myGun.BulletAdd(bullet);
		AudioController.Play("Pickup_Bullet");
	}
}

/*
 * A pickup that, on Work, adds addCount grenades to the player.
 */
using UnityEngine;

public class PropsAddGrenade : PropsBase {

	public int addCount;
	
	public override void Work(){
		base.Work();
		DataManager.AddGrenadeCount(addCount);
		AudioController.Play("Pickup_Bullet");
	}
}

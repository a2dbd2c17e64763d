/*
 * A pickup that, on Work, restores health to the player.
 */
using UnityEngine;

public class PropsAddHealth : PropsBase {

	public int health = 2;

	public override void Work(){
		base.Work();
		DataManager.AddHealth(health);
		AudioController.Play("Pickup_Health");
	}
}

/*
 * A pickup that, on Work, adds addCount coins to the player.
 */
using UnityEngine;

public class PropsAddCoin : PropsBase {

	public int addCount;
	
	public override void Work(){
		base.Work();
		DataManager.AddCoin(addCount);
		AudioController.Play("Pickup_Coins");
	}
}

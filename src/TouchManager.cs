using UnityEngine;

public class TouchManager : MonoBehaviour {
	
	public static int touchCount;
	
	void Update(){
		touchCount = Input.touchCount;
		// The gun in hand fires while a finger is down.
		GunManager.myGun.continusFire = touchCount > 0;
	}
}

using UnityEngine;

public class CrosshairControl : MonoBehaviour {
	
	public UIWidget crosshair;
	static UIWidget _crosshair;
	
	public static bool isRed;
	
	void Awake(){
		_crosshair = crosshair;
		SetGreen();
	}
	
	public static void SetRed(){
		isRed = true;
		_crosshair.color = Color.red;
	}
	
	public static void SetGreen(){
		isRed = false;
		_crosshair.color = Color.green;
	}
}

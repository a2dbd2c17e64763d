/*
 * Tracks the player's animation state in a static field. It falls back to Idle whenever there are
 * no touches and eases the model back toward its starting local position.
 */
using UnityEngine;

public enum PlayerState
{
	Idle,
	Fire,
	Reload,
}

public class Player : MonoBehaviour {
	
	public static PlayerState state;
	/// <summary>
	/// This field is static and set in Start, so EnterState works only after some Player has
	/// started.
	/// </summary>
	static PlayerAnim myPlayerAnim;
	
	Vector3 originalPos;
	Transform myTrans;
	
	// Use this for initialization
	void Start () {
		myPlayerAnim = GetComponent<PlayerAnim>();
		myTrans = transform;
		originalPos = myTrans.localPosition;
	}
	
	void OnEnable(){

	}

	void OnDisable(){
		CancelInvoke();
	}

	// Update is called once per frame
	void Update () {
		if(TouchManager.touchCount == 0){
			EnterState(PlayerState.Idle);
		}
		
		// Moving half the remaining distance each frame shrinks an offset of 8 to 4, then 2, then
		// 1.
		myTrans.localPosition = Vector3.Lerp(myTrans.localPosition, originalPos, 0.5f);
	}
	
	public static void EnterState(PlayerState myState){
		state = myState;
		myPlayerAnim.PlayAnim(myState);
	}
	
	void FixPosition(){
		myTrans.localPosition = originalPos;
	}
}

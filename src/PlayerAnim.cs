using UnityEngine;

public class PlayerAnim : MonoBehaviour {
	
	public void PlayAnim(PlayerState state){
		GetComponent<Animator>().Play(state.ToString());
	}
}

using UnityEngine;

public class ZombieAnim : MonoBehaviour {
	
	public void PlayAnim(ZombieState state){
		GetComponent<Animator>().Play(state.ToString());
	}
}

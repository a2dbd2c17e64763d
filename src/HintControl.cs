/*
 * Destroys its own GameObject when SelfDestroy is invoked by name.
 */
using UnityEngine;

public class HintControl : MonoBehaviour {

	void SelfDestroy () {
		Destroy(gameObject);
	}
}

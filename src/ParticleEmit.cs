/*
 * Whenever the object is enabled, turns on the child particle emitters cached in Awake and turns
 * them off 0.1 seconds later.
 */
using UnityEngine;

public class ParticleEmit : MonoBehaviour {
	
	ParticleEmitter[] emitters;
	
	void Awake(){
		emitters = GetComponentsInChildren<ParticleEmitter>();
	}
	
	void OnEnable(){
		StartEmit();
		Invoke("StopEmit", 0.1f);
	}

	void StartEmit(){
		foreach(ParticleEmitter emitter in emitters){
			emitter.emit = true;
		}
	}

	void StopEmit(){
		foreach(ParticleEmitter emitter in emitters){
			emitter.emit = false;
		}
	}
}

/*
 * Drives one pooled zombie. It turns toward the player, deals damage once per attack animation,
 * takes hits until its health runs out, and then awards score and props and despawns. Pool
 * callbacks reset its state, because the same instance is reused for each spawn.
 */
using UnityEngine;


public enum ZombieState
{
	Walking,
	Attack,
	Hitten,
	Over,
}

public enum Gender
{
	Male,
	Female,
}

[RequireComponent(typeof(ZombieAnim))]
public class Zombie : MonoBehaviour {

	public float health;
	public float damage;
	public int scoreValue;
	public float attackDelayTime = 0.5f;
	public Gender sex;

	bool canReducePlayerHealth = true;
	
	Transform _target;
	Transform _myTrans;
	Vector3 _targetPosition;

	ZombieState state;
	ZombieAnim myZombieAnim;
	Animator myAnimator;

	// Use this for initialization
	void Awake () {
		_myTrans = transform;
		// Awake captures the inspector health so that Reset can restore it on every spawn.
		originalHealth = health;
	}
	
	void Start () {
		_target = GameObject.FindGameObjectWithTag("Player").transform;
		_targetPosition = _target.position;
		// The target point is taken once, at the zombie's own height, so the zombie turns in a
		// flat plane and does not follow the player if the player moves later.
		_targetPosition.y = _myTrans.position.y;
		
		myZombieAnim = GetComponent<ZombieAnim>();
		myAnimator = GetComponent<Animator>();
	}

	void OnSpawned(){
		AudioController.Play("Zombie_" + sex.ToString() + "_Start", _myTrans);
		Reset();
		// Cancelling here clears any Attack or SelfDestroy still pending from the zombie's
		// previous life.
		CancelInvoke();
	}

	void OnDespawned(){
		CancelInvoke();
	}

	float originalHealth;
	void Reset(){
		state = ZombieState.Walking;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Collider>().enabled = true;
		health = originalHealth;
		canReducePlayerHealth = true;
	}

	// Update is called once per frame
	void Update () {
		if(GameManager.currentState == GameState.GameRunning){
			if(_target){
				if(state != ZombieState.Over){
					Vector3 targetVector = _targetPosition - _myTrans.position;
					Vector3 v = new Vector3(targetVector.x, 0, targetVector.z);
					// Each frame the facing turns at most 0.03 radians toward the target.
					_myTrans.forward = Vector3.RotateTowards(_myTrans.forward, v, 0.03f, 0.03f);
					if(state != ZombieState.Attack){
						state = ZombieState.Walking;
					}
				}

				// Returning to Idle re-arms the attack, so each Attack animation schedules damage
				// only once.
				if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base.Idle")){
					canReducePlayerHealth = true;
				}
				
				if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base.Attack") && !myAnimator.IsInTransition(0)){
					if(canReducePlayerHealth){
						// The damage lands attackDelayTime seconds after the Attack state has
						// fully taken over.
						Invoke("Attack",attackDelayTime);
						canReducePlayerHealth = false;
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			state = ZombieState.Attack;
			myZombieAnim.PlayAnim(ZombieState.Attack);
		}
		
		if(other.CompareTag("Ground")){
			// A zombie touching an object tagged Ground is returned to the pool and taken off the
			// zombie count.
			PoolManager.Pools["Pool"].Despawn(_myTrans);
			ZombieManager.ReduceZombieCount();
		}
	}
	
	void Attack(){
		AudioController.Play("Zombie_" + sex.ToString() + "_Attack", _myTrans);
		Display.ShowBloodSplatter();
		DataManager.ReduceHealth(damage);
	}

	public void ReduceHealth(float v){
		AudioController.Play("Zombie_" + sex.ToString() + "_Hurt", _myTrans);
		health -= v;
		if(health <= 0){
			AudioController.Play("Zombie_" + sex.ToString() + "_Over", _myTrans);
			state = ZombieState.Over;
			myZombieAnim.PlayAnim(state);
			// Turning off gravity and the collider stops the body from falling, blocking shots or
			// triggering while the death animation plays.
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<Collider>().enabled = false;
			DataManager.AddScore(scoreValue);
			DataManager.AddKilledZombie(1);
			PropsManager.Spawn(_myTrans.position);
			CancelInvoke();
			// The pending Attack has just been cancelled, and the body goes back to the pool three
			// seconds later.
			Invoke("SelfDestroy",3);
			ZombieManager.ReduceZombieCount();
		}
		else{
			state = ZombieState.Hitten;
			myZombieAnim.PlayAnim(state);
		}
	}

	void SelfDestroy(){
		PoolManager.Pools["Pool"].Despawn(_myTrans);
	}
}

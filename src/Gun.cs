/*
 * Runs one automatic weapon. While continusFire is set and the game is running, Update fires at
 * the interval taken from GunManager's gun data. Each shot raycasts from the screen centre to
 * damage or trigger what it hits, spawns a visual bullet, and takes one round from both the
 * magazine and the total stock. An empty magazine starts a timed reload that tweens the magazine
 * count upward and clears isReloading when it ends. A repeating raycast keeps the crosshair colour
 * matched to what is under it, and PowerUp shortens the fire interval and reload time by wave.
 */
using UnityEngine;

public class Gun : MonoBehaviour 
{        

	/// <summary>
	/// Set in Start to this gun's GameObject; Reload passes it to iTween as the object that
	/// receives the onupdate and oncomplete callbacks.
	/// </summary>
	private static GameObject myObject;
	
	public Transform bullet;
	public Transform spawnPoint;
				
	//Hit Effect
	private Transform bloodSplatter;
	private Transform dustSplatter;


	public LayerMask layerMask;
	
	//Fire state
	public bool continusFire;
	public bool isReloading;
		
	//magzine
	private int totalBulletCount;
	/// <summary>
	/// totalBulletCount includes the rounds already in the magazine, because each shot decrements
	/// both counts.
	/// </summary>
	private int bulletInMagzine;
		
	//Gun fire particles
	private ParticleSystem[] gunfires;
	private Light gunLight;
	
	private float interval;
	private float timeCount;
	
	//Gun data
	private float reloading = 2.0f;
	private int magzine = 30;
	private float damage = 1.0f;
	private int maxBulletCount = 999;

	
	public int MaxBulletCount
	{
		get { return maxBulletCount; }
		set { maxBulletCount = value; }
	}
	
	public int TotalBulletCount
	{
		get { return totalBulletCount ;}
		set { totalBulletCount = value; }
	}
	public int  BulletInMagzine
	{ 
		get { return bulletInMagzine; }
		set { bulletInMagzine = value; }
	}
	
	public int Magzine
	{
		get { return magzine; }
		set { magzine = value; }
	}
	public float Damage
	{ 
		get { return damage; }
	}
		
	public Transform BloodSplatter
	{
		get { return bloodSplatter; }
	}
	public Transform DustSplatter
	{
		get { return dustSplatter; }
	}
	
	
	void Start()
	{
		gunfires = GetComponentsInChildren<ParticleSystem>();
		gunLight = GetComponentInChildren<Light>();
		
		bloodSplatter = (Resources.Load("Prefabs/Particles/BloodEffects/BloodSplatEffectSmaller") as GameObject).transform;
		dustSplatter = (Resources.Load("Prefabs/Particles/BulletHitEffects/particle_concrete") as GameObject).transform;

		
		InvokeRepeating("SetCrossHair", 0, 0.03f);
		
		
		myObject = gameObject;
		 
		Reset();
		
	}
	
	public void Reset()
	{
		continusFire = false;
		isReloading = false;
		
		// A fire rate in shots per second becomes a period, so a rate of 10 gives 0.1 s between
		// shots.
		interval = 1.0f / GunManager.myGunData.FireRate;	
		damage = GunManager.myGunData.Damage;
		reloading = GunManager.myGunData.Reloading;
		magzine = GunManager.myGunData.Magzine;
		maxBulletCount = 999;
		
		totalBulletCount = maxBulletCount;
		bulletInMagzine = magzine;
	}
	
	void Update()
	{
		if (continusFire && GameManager.currentState == GameState.GameRunning)
		{	
			timeCount += Time.deltaTime;
			if (timeCount >= interval)
			{
				Fire();
				timeCount = 0;
			}
		}
		else 
		{
			// Holding timeCount at interval while idle makes the first Update after firing starts
			// shoot at once instead of waiting a full interval.
			timeCount = interval;
			StopGunFire();
		}
	}
	
	//Start Gun fire effect
	private void StartGunFire()
	{
		foreach (ParticleSystem gunfire in gunfires)
        {
			if (!gunfire.playOnAwake)
			{
				gunfire.playOnAwake = true;				
			}
			
			gunfire.Play();
        }
		
		if (gunLight)
		{
			gunLight.enabled = true;
		}
	}
	
	//Stop gun fire effect
	private void StopGunFire()
	{
		foreach (ParticleSystem gunfire in gunfires)
        {
			gunfire.Stop();
        }
		if (gunLight)
		{
			gunLight.enabled = false;
		}
	}
	
	//Player fire
	public void Fire()
	{
		// While reloading, or with no rounds left in total, the gun plays the empty click instead
		// of firing.
		if (totalBulletCount > 0 && !isReloading )
		{
			if (bulletInMagzine > 0)
			{
				ShootSomething();
				PoolManager.Pools["Pool"].Spawn(bullet, spawnPoint.position, spawnPoint.rotation);
				
				BulletReduce();
				//Play ANimation
				Player.EnterState(PlayerState.Fire);
				
				//Gun Effect
				StartGunFire();
				AudioController.Play(GunManager.myGunData.gunName);		
			
				print(GunManager.myGunData.gunName + " Fire");
			}

			// This is also reached when the magazine was already empty. If BulletReduce has just
			// started a reload, the isReloading guard in Reload makes this call do nothing.
			if (bulletInMagzine == 0)
			{
				Reload();
			}
		}
		else
		{
			AudioController.Play("Gun_Empty");
		}
		
		// Checked after the shot, so firing the last round shows the hint straight away.
		if (totalBulletCount == 0)
		{
			Display.ShowAddBulletHint();
		}
	}
	
	public void Reload()
	{
		if (bulletInMagzine < magzine && !isReloading && totalBulletCount > 0)
		{
			Player.EnterState(PlayerState.Reload);
			isReloading = true;
			
			print("Start Reloading...");
			
			// The refill target is the smaller of the magazine size and the total stock. The total
			// is not reduced here because it already counts the magazine: with a 30-round
			// magazine, 4 rounds loaded and 12 in total, the count tweens from 4 to 12 over
			// reloading seconds.
			var target = totalBulletCount > magzine ? magzine : totalBulletCount;
			
			iTween.ValueTo(myObject, iTween.Hash("from", bulletInMagzine, "to", target,
			                                     "onupdate", "TweenBulletInMagzine", 
			                                     "time", reloading,
			                                     "delay", 0, 
			                                     "oncomplete", "SetReloadEnd"));
			
			AudioController.Play("Gun_Reload");

		}
	}
	
	void SetReloadEnd()
	{
		print("Reloading Over...");
		isReloading = false;
	}
	
	/// <summary>
	/// Receives each tweened value, so the magazine count climbs step by step during a reload.
	/// </summary>
	void TweenBulletInMagzine(int v)
	{
		bulletInMagzine = v;
	}
	
	
	//Shooting
	public virtual void ShootSomething()
	{
		Vector3 middleScreen = new Vector3(Screen.width/2f, Screen.height/2f, 100);
		Ray ray =  Camera.main.ScreenPointToRay(middleScreen);
				
		
		RaycastHit hit;
		// Only colliders in layerMask can be hit, and the tag of the nearest hit decides the
		// outcome.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask.value))
		{
			if (hit.collider.CompareTag("Zombie"))
			{				
				hit.collider.GetComponent<Zombie>().ReduceHealth(damage);
				DataManager.AddHitBullet(1);
				PoolManager.Pools["Pool"].Spawn(bloodSplatter, hit.point, Quaternion.identity);
			}
			
			if (hit.collider.CompareTag("Props"))
			{
				hit.collider.GetComponent<PropsBase>().Work();
				// A prop that is shot runs its Work effect and is returned to the pool.
				PoolManager.Pools["Pool"].Despawn(hit.collider.transform);
			}
			
			if (hit.collider.CompareTag("Ground"))
			{
				PoolManager.Pools["Pool"].Spawn(dustSplatter, hit.point, Quaternion.identity);
			}
			
		}
	}	
	
	/// <summary>
	/// Called every 0.03 s from Start. It calls SetRed or SetGreen only when the colour must
	/// change, and it treats a miss like a non-target hit.
	/// </summary>
	void SetCrossHair()
	{
		Vector3 middleScreen = new Vector3(Screen.width/2f, Screen.height/2f, 100);
		Ray ray =  Camera.main.ScreenPointToRay(middleScreen);
		
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask.value))
		{
			if (hit.collider.CompareTag("Zombie") || hit.collider.CompareTag("Props"))
			{
				if (!CrosshairControl.isRed)
				{
					CrosshairControl.SetRed();
				}
			}
			else
			{
				if (CrosshairControl.isRed)
				{
					CrosshairControl.SetGreen();
				}
			}
		}
		else
		{
			if (CrosshairControl.isRed)
			{
				CrosshairControl.SetGreen();
			}
		}
		
	}
	
	void BulletReduce()
	{
		DataManager.AddShootBullet(1); //游戏中的数据统计
		// Both counts drop by one and are clamped, so neither goes below zero.
		totalBulletCount = Mathf.Clamp(totalBulletCount -= 1, 0, maxBulletCount);
		bulletInMagzine = Mathf.Clamp(bulletInMagzine -= 1, 0, magzine);
		if (bulletInMagzine <= 0)
		{
			Reload();			
		}
	}
	
	public void BulletAdd(int count)
	{
		totalBulletCount += count;
		totalBulletCount = Mathf.Clamp(totalBulletCount, 0, maxBulletCount);
		// The clamped total minus count is zero or less when the stock was empty before the add.
		// For example, 0 + 30 gives 30 - 30 = 0 and reloads, while 5 + 30 gives 35 - 30 = 5 and
		// does not.
		if (totalBulletCount - count <= 0)
		{
			Reload();			
		}
	}
	
	public void PowerUp()
	{
		Display.ShowPowerUp();
		
		int wave = EndlessWaveManager.currentWave;
		
		//increase Magzine
		magzine += 1;
		// Reload time drops 0.1 s per wave within 0.8 to 2 s, so wave 5 gives 1.5 s and wave 15
		// clamps to 0.8. The interval below drops 0.01 s per wave within 0.08 to 0.2 s and
		// replaces the value set in Reset.
		reloading = Mathf.Clamp(2.0f-wave*0.1f, 0.8f, 2.0f);
		
		//increase fire rate
		interval = Mathf.Clamp(0.2f-wave*0.01f, 0.08f, 0.2f);
	}
	
}

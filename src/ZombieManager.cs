/*
 * Keeps a static count of live zombies and raises WhenZombieIsZero when a decrement lands exactly
 * on zero.
 */
using UnityEngine;

public class ZombieManager : MonoBehaviour 
{
	public delegate void ZombieZero();

	public static event ZombieZero WhenZombieIsZero;

	private static int zombieCount;
	public static int maxZombieCount = 15;
	
	public static int ZombieCount{ get { return ZombieManager.zombieCount; } }
	
	public static void AddZombieCount()
	{
		zombieCount++;
	}
	
	public static void ReduceZombieCount()
	{
		zombieCount--;
		
		if (zombieCount == 0)
		{
			if (WhenZombieIsZero != null)
			{
				WhenZombieIsZero();
			}
		}
	}
	
	public static void Reset()
	{
		// Recounts from the objects tagged Zombie in the scene at the moment of the call.
		zombieCount = GameObject.FindGameObjectsWithTag("Zombie").Length;
	}
}

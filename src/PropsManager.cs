/*
 * Drops a random pickup prop at a given point by chance, using a static copy of the inspector prop
 * list that Start sets.
 */
using UnityEngine;

public class PropsManager : MonoBehaviour {
	
	public Transform[] props;
	private static Transform[] _props;
	
	void Start()
	{
		_props = props;
	}
	
	public static void Spawn(Vector3 spawnPoint)
	{
		// A 15% roll gives the last prop. Otherwise a second 10% roll gives one of the others,
		// since the exclusive upper bound Length-1 leaves out the last, for about 23.5% in all.
		if (Random.Range(0, 100) < 15)
		{
			PoolManager.Pools["Pool"].Spawn(_props[_props.Length-1], spawnPoint,Quaternion.identity);
		}
		else if (Random.Range(0, 100) < 10)
		{
			PoolManager.Pools["Pool"].Spawn(_props[Random.Range(0, _props.Length-1)], spawnPoint, Quaternion.identity);
		}
	}
}

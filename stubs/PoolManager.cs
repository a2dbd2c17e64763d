// Stand-in for the PoolManager pooling library: pools by name that spawn, reuse and despawn instances.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager {
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict {
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	/// <summary>
	/// The pool of that name, made on first use.
	/// </summary>
	public SpawnPool this[string poolName] {
		get {
			if (!pools.ContainsKey(poolName)) pools[poolName] = new SpawnPool();
			return pools[poolName];
		}
	}
}

public class SpawnPool {
	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	readonly HashSet<Transform> spawned = new HashSet<Transform>();
	readonly List<Transform> despawned = new List<Transform>();

	/// <summary>
	/// Reuses a despawned instance of the prefab, or instantiates one; places and activates it, and
	/// sends it OnSpawned. Instances destroyed meanwhile are not reused.
	/// </summary>
	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot){
		despawned.RemoveAll(t => !t);
		Transform instance = despawned.Find(t => prefabOf[t] == prefab);
		if (instance != null){
			despawned.Remove(instance);
		} else {
			instance = Object.Instantiate(prefab, pos, rot);
			prefabOf[instance] = prefab;
		}
		instance.position = pos;
		instance.rotation = rot;
		spawned.Add(instance);
		instance.gameObject.SetActive(true);
		instance.gameObject.SendMessage("OnSpawned");
		return instance;
	}

	public void Despawn(Transform instance){
		if (!spawned.Remove(instance)) return;
		instance.gameObject.SendMessage("OnDespawned");
		instance.gameObject.SetActive(false);
		despawned.Add(instance);
	}

	public bool IsSpawned(Transform instance){
		return spawned.Contains(instance);
	}
}

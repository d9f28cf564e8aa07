// Stand-in for the PoolManager plug-in (PathologicalGames), written from the scripts' calls: a pool
// that reuses despawned instances of a prefab.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> spawned = new List<Transform>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		/// <summary>
		/// Reuses a despawned instance of prefab or makes a new one under the pool, places and
		/// activates it and sends it OnSpawned.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform inst = prefabOf.Keys.FirstOrDefault(t => t != null && prefabOf[t] == prefab && !spawned.Contains(t));
			if (inst == null) {
				inst = Instantiate(prefab, transform);
				prefabOf[inst] = prefab;
			}
			inst.position = pos;
			inst.rotation = rot;
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned");
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance)) {
				Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
				return;
			}
			instance.gameObject.BroadcastMessage("OnDespawned");
			instance.gameObject.SetActive(false);
		}

		public void DespawnAll()
		{
			foreach (Transform instance in spawned.ToList())
				Despawn(instance);
		}
	}
}

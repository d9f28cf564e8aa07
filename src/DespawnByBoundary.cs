/*
 * Returns any collider that leaves this trigger to the shared pool. The pool is fetched from the
 * game data manager on first use and then cached.
 */
using UnityEngine;
using PathologicalGames;

public class DespawnByBoundary : MonoBehaviour {
	private SpawnPool pool;

	void OnTriggerExit(Collider other) {
		//销毁
		Pool.Despawn (other.transform);
	}

	/// <summary>
	/// 获取对象池
	/// </summary>
	/// <value>The pool.</value>
	private SpawnPool Pool {
		get { 
			if (pool == null) {
				pool = GamedataManager.instance.getPool ();
			}
			return pool;
		}
	}
}

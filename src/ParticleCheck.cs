/*
 * Returns this object to the shared pool once its particle system has died.
 */
using UnityEngine;

public class ParticleCheck : MonoBehaviour {
	public ParticleSystem particles;

	void Start () {
	}
	
	void Update () {
		if(!particles.IsAlive()) {
			GamedataManager.instance.getPool().Despawn(transform);
		}
	}
	
}

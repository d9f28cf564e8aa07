/*
 * Animation-event hooks: End raises the static animend event, and hide returns tran to the shared
 * pool if tran is set.
 */
using UnityEngine;

public class AnimalEvent : MonoBehaviour
{
	public delegate void AnimEnd();
	public static event AnimEnd animend;


	public Transform tran;

	public void End()
	{
		if (animend != null) {
			animend();
		}
	}

	public void hide()
	{
		if (tran) {
			GamedataManager.instance.getPool ().Despawn (tran);

		}
	}
}

using UnityEngine;

/// <summary>
/// Moves this object forward over time from its start position, slower during sprint.
/// </summary>
public class EnemyScroll : MonoBehaviour
{
	public float ScrollSpeed = -0.2f;
	public float RushScrollSpeed = -0.001f;

	float scrollerTimer;

	Vector3 startPosition;
	float newPosition;

	Transform _trans;

	void Start()
	{
		startPosition = Trans.position;
	}

	// Update is called once per frame
	void Update ()
	{

		// The position moves on at the current speed, so a change of speed does not jump it.
		if(!GamedataManager.instance.isRush)
			this.newPosition += Time.deltaTime * ScrollSpeed;
		else
			this.newPosition += Time.deltaTime * RushScrollSpeed;
		this.scrollerTimer += Time.deltaTime;
		
		Trans.position = startPosition + Vector3.forward * newPosition;
	}

	Transform Trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}
}

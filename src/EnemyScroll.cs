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

		if(!GamedataManager.instance.isRush)
			this.newPosition = this.scrollerTimer * ScrollSpeed;
		else
			this.newPosition = this.scrollerTimer * RushScrollSpeed;
		// Advances after the position is computed, so the new speed applies from the next frame.
		this.scrollerTimer += Time.deltaTime * Time.timeScale;
		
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

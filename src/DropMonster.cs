/*
 * Drives a pooled falling monster. On each spawn it blinks a warning line and, if it is a single
 * monster, slides sideways toward the player while the warning lasts. After the blinking ends it
 * scrolls along z from where it stopped, at the normal speed or the rush speed. OnDespawned resets
 * the scroll state for the next spawn.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class DropMonster : MonoBehaviour {

	/// <summary>
	/// 下落警告线(闪烁)
	/// </summary>
    public GameObject WarningLine;

	public string matchingTag;

	public float moveSpeed;

	public bool isSingleMonster;
	//闪烁次数
	private int blinkCount;

	private WaitForSeconds blinkRate;
	private float scrollerTimer;
	private Vector3 startPosition;
	private Vector3 finallyPosition = Vector3.zero;
	private float newPosition;
	private Transform _trans;
	public float ScrollSpeed = -0.2f;
	public float RushScrollSpeed = -0.001f;
	private SpawnPool pool;
	private bool blinkOver;
	private Transform playerTrans;
	private Vector3 offset,offsetmovement;
	// Use this for initialization
	void Start () {
		blinkRate = new WaitForSeconds (0.1f);
		playerTrans = GamedataManager.instance.playerinstance;
	}
	

	void OnSpawned()
	{
		// Ten blinks of 0.1 seconds on and 0.1 seconds off give a warning of about 2 seconds.
		blinkCount = 10;
		startPosition = Trans.position;
		StartCoroutine (showWarningLine ());
	}

	/// <summary>
	/// 警告显示
	/// </summary>
	IEnumerator showWarningLine()
	{
		SoundManager.instance.playWarn ();
		while (blinkCount > 0) {
			WarningLine.SetActive (true);
			yield return blinkRate;
			WarningLine.SetActive (false);
			yield return blinkRate;
			blinkCount--;
		}
		WarningLine.SetActive (false);
		blinkOver = true;
	}

	void OnDespawned(){
		scrollerTimer = 0;
		newPosition = 0;
		blinkOver = false;
	}
	
	void Update()
	{
		//警示线
		if (!blinkOver && isSingleMonster) {
			if (playerTrans == null) {
				return;
			}
			offset = playerTrans.position - Trans.position;
			// Only the x gap is closed, and the step scales with it. For example, a gap of 4 with
			// moveSpeed 2 and a frame of 0.02 seconds moves the monster 0.16.
			offsetmovement.Set (offset.x * moveSpeed * Time.deltaTime , 0, 0);	
			finallyPosition = transform.position + offsetmovement;
			Trans.position = finallyPosition;
			// startPosition follows the tracked position, so scrolling begins where tracking
			// ended.
			startPosition = finallyPosition;
			return;
		} 
		if (GamedataManager.instance.isLose)
			return;
		// A monster that is not a single monster stays still during the warning, because nothing
		// moves it before blinkOver is set.
		if (blinkOver) {
			// The position moves on at the current speed, so a change of speed does not jump it.
			if (!GamedataManager.instance.isRush) {	
				newPosition += Time.deltaTime * ScrollSpeed;
			} else {
				newPosition += Time.deltaTime * RushScrollSpeed;
			}




			scrollerTimer += Time.deltaTime;


			// With a ScrollSpeed of -0.2, the monster sits 0.2 units further toward negative z
			// after each second.
			Trans.position = startPosition + Vector3.forward * newPosition;
		}
	}

	/// <summary>
	/// Gets the trans.
	/// </summary>
	/// <value>The trans.</value>
	private Transform Trans {
		get { 
			if (_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}
}

/*
 * Moves a pet relative to the player each frame. It can stay glued to the player with a fixed x
 * shift, ease sideways toward the player, or loop along PatrolPath with DOTween when isPatrol is
 * set.
 */
using UnityEngine;
using DG.Tweening;

public class PetController : MonoBehaviour {
	
	
	public bool isFollowPlayer=true;
	public bool isPatrol;
	public bool isLagFollow;
	public float patrolspeed=1f;
	public Vector3[] PatrolPath;
	
	private Transform _player;
	
	private Transform trans;
	private float posX;
	
	private Vector3 temp;
	
	private Vector3 offsetF;

	private Vector3 offset;

	private Vector3 playerOffset;
	
	void Start () {
		posX=Trans.position.x;
		
		playerOffset=(GamedataManager.instance.playerinstance.position-Trans.position);

		offsetF=Trans.position;
		
		if(isPatrol){
			Trans.DOPath(PatrolPath,patrolspeed,PathType.Linear,PathMode.Full3D,10).SetSpeedBased(true).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
		}
	}
	
	void Update () {
		if(isFollowPlayer){
			temp=GamedataManager.instance.playerinstance.position;
			// posX, the pet's starting world x, is added to the player's x, while y and z copy the
			// player.
			temp.x+=posX;
			Trans.position = temp;
		}else if(isLagFollow){
			ControllerMove(GamedataManager.instance.playerinstance.position);
		}
	}

	private Vector3 offsetmovement=Vector3.zero;
	void ControllerMove(Vector3 playerPos){
		offset=(playerPos-Trans.position-playerOffset);
		// Only x moves, by 10 times deltaTime of the gap beyond the starting offset; at 0.02
		// seconds per frame a gap of 1 closes by 0.2.
		offsetmovement.Set(offset.x*10*Time.deltaTime,0,0);
		transform.position=Trans.position+offsetmovement;
	}
	
	#region Private Properties
	private Transform Trans{
		get {
			if(trans==null){
				trans=transform;
			}
			return trans;
		}
	}
	#endregion
}

/*
 * Scrolls the level background and counts distance. Each frame the position is set from
 * startPosition plus an accumulated offset whose rate depends on the rush and slow flags in
 * GamedataManager. Two background sprites are kept 8 units apart along z so one can be moved
 * behind the other. While the run is not lost, it also adds to GamedataManager.moveDis and
 * refreshes the distance, score and coin labels.
 */
using UnityEngine;

public class MapScroll : MonoBehaviour {
	public float ScrollSpeed=-0.2f;
	public float RushScrollSpeed=-0.001f;
	public float SlowScrollSpeed=-1f;
	private float scrollerTimer; 

	private Vector3 startPosition;
	private float newPosition;
	
	public Sprite[] Backgrounds;
	
	public UnityEngine.SpriteRenderer[] BackgroundRenderer;
	
	public UILabel mapscrolldistance;
	
	private int index;
	
	public UILabel numScoreLabel;
	public UILabel CoinLabel;

	private Transform _trans;

	private Transform first;
	private Transform second;
	private Transform temp;

	private Vector3 firstPos;
	private Vector3 secondPos;
	
	private Vector3 localfix;
	
	private Vector3 ResetPosition;
	
	private int CoinNumber;
	private int ScoreNumber;
	private float DisNumber;
	
	private float bgmovespeed;
	private float disRest;
	
	void Start () {
		init();
	}
	
	void OnDestroy(){

	}

	void init(){

		// Random.Range with ints excludes the upper bound, so one sprite is picked and shared by
		// every renderer; at least two renderers are needed for first and second.
		index=Random.Range(0,Backgrounds.Length);
		
		foreach (SpriteRenderer bg in BackgroundRenderer) {
			bg.sprite=Backgrounds[index];
		}
		startPosition=Trans.position ;
		
		first=BackgroundRenderer[0].transform;
		second=BackgroundRenderer[1].transform;
		firstPos=first.position;
		secondPos=second.position;


		CoinNumber=0;
		ScoreNumber=0;
		DisNumber=0;
	}

	private void Invincible1500(){
		GamedataManager.instance.isRush=true;
		// Rush lasts 10 seconds here and 20 in Invincible3000; cancelInvincible clears it.
		Invoke("cancelInvincible",10);
	}

	private void Invincible3000(){
		GamedataManager.instance.isRush=true;
		Invoke("cancelInvincible",20);
	}

	private void cancelInvincible(){
		GamedataManager.instance.isRush=false;
	}
	void Update(){
		// The position moves on at the current speed, so a change of speed does not jump it.
		if(GamedataManager.instance.isRush){
			bgmovespeed=1000;
			newPosition+=Time.deltaTime*RushScrollSpeed; 
		}else if(GamedataManager.instance.isSlow){
			bgmovespeed=50;
			newPosition+=Time.deltaTime*SlowScrollSpeed; 
		}else{
			bgmovespeed=200;
			newPosition+=Time.deltaTime*ScrollSpeed; 
		}

		scrollerTimer +=Time.deltaTime; 
		
		Trans.position =startPosition+Vector3.forward * newPosition;

		repeatScroll();
		
		if(!GamedataManager.instance.isLose){
		if(GamedataManager.instance.isRush){
			// Distance per second is multiplier times bgmovespeed: rush 5000, normal 400, slow 50.
			// Fractions of a frame are kept in disRest until they make a whole unit.
			disRest+=5*Time.deltaTime*bgmovespeed;
		}else if(GamedataManager.instance.isSlow){
			disRest+=1*Time.deltaTime*bgmovespeed;
		}else{
			disRest+=2*Time.deltaTime*bgmovespeed;
		}
			// Only whole units are added; at 0.02 seconds per frame, normal speed adds exactly 8
			// and the label reaches 40 after one second.
			GamedataManager.instance.moveDis+=(int)disRest;
			disRest-=(int)disRest;
			// Labels are rewritten only when their cached value differs, not every frame.
			if(DisNumber!=GamedataManager.instance.moveDis){
				DisNumber=GamedataManager.instance.moveDis;
				mapscrolldistance.text=""+GamedataManager.instance.moveDis/10;
			}
			if(ScoreNumber!=GamedataManager.instance.numScore){
				ScoreNumber=GamedataManager.instance.numScore;
				numScoreLabel.text=""+GamedataManager.instance.numScore;
			}
			if(CoinNumber!=GamedataManager.instance.coinCount){
				CoinNumber=GamedataManager.instance.coinCount;
				CoinLabel.text=""+GamedataManager.instance.coinCount;
			}
		}
	}
	
	void repeatScroll(){
		// If either sprite has left the range from -8 to 8, both are put back at z 0 and 8.
		if(first.position.z<-8 || first.position.z>8 ||second.position.z <-8||second.position.z>8){
			ResetPosition.Set(first.position.x,first.position.y,0);
			first.position=ResetPosition;
			ResetPosition.Set(second.position.x,second.position.y,8);
			second.position=ResetPosition;
		}
		// These checks restore the 8-unit gap by moving second next to first, also taking first's
		// x and y.
		if(second.position.z-first.position.z >8){
			ResetPosition.Set(first.position.x,first.position.y,first.position.z+8);
			second.position=ResetPosition;
		}
		if(second.position.z-first.position.z <-8){
			ResetPosition.Set(first.position.x,first.position.y,first.position.z-8);
			second.position=ResetPosition;
		}
		if(second.position.z==first.position.z){
			ResetPosition.Set(first.position.x,first.position.y,first.position.z+8);
			second.position=ResetPosition;
		}
		// The sprite at -8 goes to second's starting world position, its local z is cut to a whole
		// number, and the two references swap so the other sprite leads.
		if(first.position.z<=-8f){
			first.position =secondPos;   
			localfix=first.localPosition;
			localfix.z=(int)localfix.z;
			first.localPosition=localfix;
			temp=first;
			first=second;
			second=temp;
		}	
	}

	#region Private Properties
	private Transform Trans{
		get {
			if(_trans==null){
				_trans=transform;
			}
			return _trans;
		}
	}
	#endregion
}

/*
 * Chooses which pooled pickup to spawn at a given transform from the distance travelled, taken as
 * moveDis divided by 10. Each private counter tracks one slot of items, and a slot fires once the
 * distance passes the next multiple of its interval. Earlier checks win, and items[0] is spawned
 * when no slot is due. items needs at least nine entries.
 */
using UnityEngine;
using PathologicalGames;

public class ItemManager : MonoBehaviour {
	
	public Transform[] items; 
	
	private Transform _trans;
	
	private SpawnPool pool; 
	
	private int gem1;
	private int gem2;
	private int gem3;
	private int doubshot;
	private int mag;
	private int run;
	private int super;
	private int box;
	
	public void SpawnItems(Transform trans){
		int dis=GamedataManager.instance.moveDis/10;
		// Integer division: at distance 1200 with gem1 at 0 this spawns and counts 1, a second
		// call spawns again, and a third falls through once gem1 is 2.
		if((dis-gem1*500)/500>0){
			gem1++;
			Pool.Spawn(items[1], trans.position, items[1].rotation);
		}else if((dis-gem2*1000)/1000>0){
			gem2++;
			Pool.Spawn(items[2], trans.position, items[2].rotation);
		}else if((dis-doubshot*2000)/2000>0){
			doubshot++;
			Pool.Spawn(items[3], trans.position, items[3].rotation);
		}else if((dis-gem3*3000)/3000>0){
			gem3++;
			Pool.Spawn(items[4], trans.position, items[4].rotation);
		}else if((dis-mag*3500)/3500>0){
			mag++;
			Pool.Spawn(items[5], trans.position, items[5].rotation);
		}else if((dis-run*4000)/4000>0){
			run++;
			Pool.Spawn(items[6], trans.position, items[6].rotation);
		}else if((dis-super*5000)/5000>0){
			super++;
			Pool.Spawn(items[7], trans.position, items[7].rotation);
		}else if((dis-box*6000)/6000>0){
			box++;
			Pool.Spawn(items[8], trans.position, items[8].rotation);
		}else{
			Pool.Spawn(items[0], trans.position, items[0].rotation);
		}
	}
	
	private Transform Trans{
		get {
			if(_trans==null){
				_trans=transform;
			}
			return _trans;
		}
	}
	
	private SpawnPool Pool{
		get {
			if(pool==null){
				pool=GamedataManager.instance.getPool();
			}
			return pool;
		}
	}
}

using UnityEngine;

/// <summary>
/// Creates the data singleton only when no earlier scene has made one.
/// </summary>
public class Loader : MonoBehaviour {
	public GameObject gameManager;
	
	void Awake () {
        //Check if a GamedataManager has already been assigned to static variable GamedataManager.instance or if it's still null
        if (GamedataManager.instance == null)
            
            //Instantiate gameManager prefab
            Instantiate(gameManager);
  }
  
}

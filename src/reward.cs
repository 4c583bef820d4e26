/*
 * Reward pickup: touching the player sets the touch flag, and a pickup tagged "re" beyond the
 * first is cleared at Start.
 */
using UnityEngine;

public class reward : MonoBehaviour {
	public touch T;
	public GameObject reward1;
	// Use this for initialization
	void Start () {
		
		T = GameObject.Find("touch").GetComponent<touch>();
		if(GameObject.FindGameObjectsWithTag("re").Length > 1)
		{
			reward1 = GameObject.Find("reward(Clone)");
		Destroy(reward1);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player"){
		T.rewad = true;
		// The pickup remains for 0.5 seconds after collection.
		Destroy(gameObject,0.5f);
		}
	}
}

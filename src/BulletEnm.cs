/*
 * Enemy shell that moves 0.1 units per frame along its local x axis and removes itself after 3
 * seconds; on trigger contact with a wall, the player or TANK-EGL it spawns an effect and is
 * destroyed.
 */
using UnityEngine;

public class BulletEnm : MonoBehaviour {
	 public GameObject fier;
	 public GameObject fier2;
	 public touch T;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject,3);
		
		// A scene object named "touch" with a touch component must exist; without it GetComponent
		// is called on null and Start throws.
		T = GameObject.Find("touch").GetComponent<touch>();
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Translate(0.1f,0,0);
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name == "wall")
	{
		Instantiate(fier,transform.position,transform.rotation);
		Destroy(gameObject);
		
	}	
	
	if(col.gameObject.tag == "wall2")
	{
		Instantiate(fier,col.transform.position,transform.rotation);
		Destroy(col.gameObject);
		Destroy(gameObject);
		
	}
	
	// These are separate ifs, and Destroy only takes effect at the end of the frame, so the checks
	// after a hit still run.
	if(col.gameObject.tag == "Player"){
		Instantiate(fier2,col.transform.position,transform.rotation);
		Destroy(col.gameObject);
		Destroy(gameObject);
		// Losing the player tank also clears the touch flag that reward sets.
		T.rewad = false;
	}
	
	if(col.gameObject.name == "TANK-EGL")
	{
		Instantiate(fier,col.transform.position,col.transform.rotation);
		col.gameObject.GetComponent<Animator>().enabled = true;
		Destroy(gameObject);
		
	}
	}
}

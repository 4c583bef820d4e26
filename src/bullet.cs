/*
 * Player shell that moves 0.1 units per frame along its local x axis and expires after 3 seconds.
 * On a physics collision it explodes on walls, takes one Health from tanks tagged "ENM" or "ENM2",
 * and starts TANK-EGL's Animator.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	public GameObject fier;
	public GameObject fier2;
	public Enemy enemy;
	
	// Use this for initialization
	void Start () {
		
		Destroy(gameObject,3);

	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Translate(0.1f,0,0);
	}
	
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.name == "wall")
	{
		Instantiate(fier,transform.position,transform.rotation);
		Destroy(gameObject);
		
	}	
	
	if(col.gameObject.tag == "wall2")
	{
		Instantiate(fier,col.transform.position,transform.rotation);
		// A "wall2" object is destroyed along with the shell.
		Destroy(col.gameObject);
		Destroy(gameObject);
		
	}
	
	if(col.gameObject.tag == "ENM")
		{
			// Each hit takes 1 Health; the Enemy component is read again after the change.
			col.gameObject.GetComponent<Enemy>().Health-=1;
			Destroy(gameObject);
			// Destroy is deferred to the end of the frame, so the shell's transform can still
			// place the effect.
			Instantiate(fier,transform.position,transform.rotation);
			// An enemy that started with 2 Health is removed on the second hit, with the larger
			// fier2 effect.
			if(col.gameObject.GetComponent<Enemy>().Health == 0){
			Instantiate(fier2,col.transform.position,transform.rotation);
			Destroy(col.gameObject);
			Destroy(gameObject);
			}
		}
		
		if(col.gameObject.tag == "ENM2")
		{
			col.gameObject.GetComponent<Enemy>().Health-=1;
			Destroy(gameObject);
			Instantiate(fier,transform.position,transform.rotation);
			if(col.gameObject.GetComponent<Enemy>().Health == 0){
			Instantiate(fier2,col.transform.position,transform.rotation);
			Destroy(col.gameObject);
			Destroy(gameObject);
			}
		}
	
	if(col.gameObject.name == "TANK-EGL")
	{
		Instantiate(fier,col.transform.position,col.transform.rotation);
		// This is the same Animator reaction as for enemy shells.
		col.gameObject.GetComponent<Animator>().enabled = true;
		Destroy(gameObject);
		
	}
	}
}

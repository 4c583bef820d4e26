/*
 * Runs stage one. Each frame it respawns the player tank from TANKP while Health lasts, trims the
 * "image" icons to the enemies still in the pools, and spawns enemies from the ENM1 and ENM2 pools
 * into four spawn points. The pos11–pos14 flags mark spawn points used in the current round. When
 * the pools and the field are empty, next stores Health in PlayerPrefs "h", marks stage2 "on" and
 * loads lave2. gameover shows the game-over panel and sets the time scale to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPU : MonoBehaviour {
	 public GameObject Enemy1;
	 public GameObject Enemy2;
	 public GameObject imageENM;
	 public int ENM1;
	 public int ENM2;
	 public Transform pos1;
	 public Transform pos2;
	 public Transform pos3;
	 public Transform pos4;
	
	 public bool pos11;
	 public bool pos12;
	 public bool pos13;
	 public bool pos14;
	
	 public Animator anim;
	 bool gameOverQueued;
	 public GameObject planGameOver;
	
	 public GameObject TANKP;
	 public Transform postank;
	 public GameObject TANK;
	 public int Health;
	 public Text healthtext;
	
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Health counts the tanks still to be spawned. With Health 3 and no tank, this frame
		// spawns one and shows 2; each lost tank spawns another until Health is 0.
		if(TANK == null && Health > 0)
		{
			Instantiate(TANKP,postank.position,postank.rotation);
			Health--;
			// The new tank is found by its clone name, so TANKP must produce an object named
			// PICSELART--TANK1(Clone), or TANK stays null and a further tank is spawned next
			// frame.
			TANK = GameObject.Find("PICSELART--TANK1(Clone)");
			healthtext.text = Health.ToString();
		}
		imageENM = GameObject.FindWithTag("image");
		// ENM1 and ENM2 drop when an enemy spawns, not when it dies. While the icon count differs
		// from that sum, one icon is destroyed each frame: with 6 icons and 5 left in the pools,
		// one icon goes.
		if(GameObject.FindGameObjectsWithTag("image").Length != ENM1+ENM2)
		{
			Destroy(imageENM);
		}
		
		// Only after all four points are used are the flags cleared, so a round places at most one
		// enemy per point.
		if(pos11 == true && pos12 == true && pos13 == true && pos14 == true)
		{
		pos11 = false;
		pos12 = false;
		pos13 = false;
		pos14 = false;
		}
		
		 // While fewer than 2 "ENM" enemies are alive, an Enemy1 is placed at each free point in
		 // order pos1 to pos4, and the pool is counted down at spawn time.
		 if(GameObject.FindGameObjectsWithTag("ENM").Length < 2 && pos11 == false && ENM1 > 0)
	{
		
		Instantiate(Enemy1,pos1.position,pos1.rotation);
		
		pos11 = true;
		ENM1--;
	}
	
	 if(GameObject.FindGameObjectsWithTag("ENM").Length < 2 && pos12 == false && ENM1 > 0)
	{
		
		Instantiate(Enemy1,pos2.position,pos2.rotation);
		
		pos12 = true;
		ENM1--;
	}

	 if(GameObject.FindGameObjectsWithTag("ENM").Length < 2 && pos13 == false && ENM1 > 0)
	{
		
		Instantiate(Enemy1,pos3.position,pos3.rotation);
		
		pos13 = true;
		ENM1--;
	}

	 if(GameObject.FindGameObjectsWithTag("ENM").Length < 2 && pos14 == false && ENM1 > 0)
	{
		
		Instantiate(Enemy1,pos4.position,pos4.rotation);
		
		pos14 = true;
		ENM1--;
	}
	
	
	 // The Enemy2 blocks follow the same rule against "ENM2" and can only take points the Enemy1
	 // blocks left free.
	 if(GameObject.FindGameObjectsWithTag("ENM2").Length < 2 && pos11 == false && ENM2 > 0)
	{
		
		Instantiate(Enemy2,pos1.position,pos1.rotation);
		
		pos11 = true;
		ENM2--;
	}
	
	 if(GameObject.FindGameObjectsWithTag("ENM2").Length < 2 && pos12 == false && ENM2 > 0)
	{
		
		Instantiate(Enemy2,pos2.position,pos2.rotation);
		
		pos12 = true;
		ENM2--;
	}

	 if(GameObject.FindGameObjectsWithTag("ENM2").Length < 2 && pos13 == false && ENM2 > 0)
	{
		
		Instantiate(Enemy2,pos3.position,pos3.rotation);
		
		pos13 = true;
		ENM2--;
	}

	 if(GameObject.FindGameObjectsWithTag("ENM2").Length < 2 && pos14 == false && ENM2 > 0)
	{
		
		Instantiate(Enemy2,pos4.position,pos4.rotation);
		
		pos14 = true;
		ENM2--;
	}
	
	// Once ENM1 is empty, Enemy2 may fill the points up to 4 live enemies of both tags, not 2.
	if(ENM1 == 0 && ENM2 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos11 == false)
	{
		
		Instantiate(Enemy2,pos1.position,pos1.rotation);
		pos11 = true;
		ENM2--;
	}
	
	if(ENM1 == 0 && ENM2 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos12 == false)
	{
		
		Instantiate(Enemy2,pos2.position,pos2.rotation);
		pos12 = true;
		ENM2--;
	}
	
	if(ENM1 == 0 && ENM2 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos13 == false)
	{
		
		Instantiate(Enemy2,pos3.position,pos3.rotation);
		pos13 = true;
		ENM2--;
	}
	
	if(ENM1 == 0 && ENM2 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos14 == false)
	{
		
		Instantiate(Enemy2,pos4.position,pos4.rotation);
		pos14 = true;
		ENM2--;
	}
	
	// The same rule applies to Enemy1 once ENM2 is empty.
	if(ENM2 == 0 && ENM1 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos11 == false)
	{
		
		Instantiate(Enemy1,pos1.position,pos1.rotation);
		pos11 = true;
		ENM1--;
	}
	
	if(ENM2 == 0 && ENM1 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos12 == false)
	{
		
		Instantiate(Enemy1,pos2.position,pos2.rotation);
		pos12 = true;
		ENM1--;
	}
	
	if(ENM2 == 0 && ENM1 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos13 == false)
	{
		
		Instantiate(Enemy1,pos3.position,pos3.rotation);
		pos13 = true;
		ENM1--;
	}
	
	if(ENM2 == 0 && ENM1 > 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length < 4 && pos14 == false)
	{
		
		Instantiate(Enemy1,pos4.position,pos4.rotation);
		pos14 = true;
		ENM1--;
	}
	
	
	
	
		// This stays true on every frame, so a call to next is queued each frame until the first
		// one loads lave2.
		if(ENM1 + ENM2 == 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length == 0)
		{
			Invoke("next",3);
		}
		
		// Without brackets this reads (base animating and gameover not yet queued) or no tank;
		// with no tank left it queues gameover every frame.
		if(anim.enabled == true && gameOverQueued == false || TANK == null)
		{
			// Invoke runs on scaled time, so once gameover sets the time scale to 0, any queued
			// call to next does not fire.
			Invoke("gameover",1.5f);
			gameOverQueued = true;
		}
	}
	
	public void next()
	{
		// Stage two reads this value back in its Start.
		PlayerPrefs.SetInt("h",Health);
		// load checks this key to unlock and open stage two.
		PlayerPrefs.SetString("stage2","on");
		Application.LoadLevel("lave2");
	}
	
	public void gameover()
	{
		planGameOver.SetActive(true);
		// With the time scale at 0, Enemy stops moving and pending Invoke timers stop, but Update
		// keeps running.
		Time.timeScale = 0;
	}
}

/*
 * Runs stage two with the same per-frame spawning, icon trimming and tank respawning as the stage
 * one controller, but starts from the Health that stage one stored. When every enemy is spent and
 * none is alive, next marks stage3 "on" and loads lave3 without storing Health. gameover shows the
 * panel and sets the time scale to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPU2 : MonoBehaviour {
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
	
	
	
	void Start(){
		
		// One is added because the first Update spawns a tank and subtracts one. If stage one
		// stored 1, Health becomes 2 here and shows 1 after the first spawn. If the key is
		// missing, GetInt returns 0, so only one tank is spawned.
		Health = PlayerPrefs.GetInt("h") + 1;
	}
	
	void Update () {
		
		if(TANK == null && Health > 0)
		{
			Instantiate(TANKP,postank.position,postank.rotation);
			Health--;
			// The tank is looked up by its clone name, so TANKP's prefab name must match, or a
			// tank is spawned and Health drops on every frame.
			TANK = GameObject.Find("PICSELART--TANK1(Clone)");
			healthtext.text = Health.ToString();
		}
		
		imageENM = GameObject.FindWithTag("image");
		// Icons are removed one per frame until their count matches the enemies not yet spawned.
		if(GameObject.FindGameObjectsWithTag("image").Length != ENM1+ENM2)
		{
			Destroy(imageENM);
		}
		
		// Clearing all four flags together starts a new round in which each point can take one
		// more enemy.
		if(pos11 == true && pos12 == true && pos13 == true && pos14 == true)
		{
		pos11 = false;
		pos12 = false;
		pos13 = false;
		pos14 = false;
		}
		
		 // Each block checks the live "ENM" count again and takes the first free point, so up to
		 // two Enemy1 can appear in one frame.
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
	
	
	 // These blocks apply the same limit to "ENM2" enemies at the points still free this round.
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
	
	// With ENM1 exhausted, Enemy2 can occupy up to four points, counting live enemies of both
	// tags.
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
	
	// The same applies to Enemy1 with ENM2 exhausted.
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
	
	
	
	
		// A call to next is queued on every frame for as long as this holds; the first one to run
		// loads lave3.
		if(ENM1 + ENM2 == 0 && GameObject.FindGameObjectsWithTag("ENM2").Length + GameObject.FindGameObjectsWithTag("ENM").Length == 0)
		{
			Invoke("next",3);
		}
		
		// Operator precedence makes a missing tank trigger gameover on its own, without the
		// gameOverQueued guard.
		if(anim.enabled == true && gameOverQueued == false || TANK == null)
		{
			// The delay is in scaled time, so it waits 1.5 seconds of game time.
			Invoke("gameover",1.5f);
			gameOverQueued = true;
		}
	}
	
	public void next()
	{
		// load reads this key to unlock and open stage three.
		PlayerPrefs.SetString("stage3","on");
		Application.LoadLevel("lave3");
	}
	
	public void gameover()
	{
		planGameOver.SetActive(true);
		// Setting the time scale to 0 stops Enemy movement and all pending Invoke calls.
		Time.timeScale = 0;
	}
}

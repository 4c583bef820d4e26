/*
 * Enemy tank that drives forward each frame and faces one of four directions (1 to 4). It picks a
 * new direction every 7 seconds and after each collision, and fires its bullet prefab at a random
 * fixed interval. An enemy that starts with 2 Health has a 1 in 2 chance to flash and drop a
 * reward when it falls to 1.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public int Health;
	public int Direction;
	public GameObject bullet;
	public Transform posbullet;
	public int randomtime;
	public int randomreward;
	public GameObject reward;
	public Transform p;
	public Transform[] pos;
	
	// Use this for initialization
	void Start () {
		
		// The int overload of Random.Range excludes the maximum, so this gives 1 to 4 seconds,
		// kept for the enemy's whole life.
		randomtime = Random.Range(1,5);
		InvokeRepeating("random",7,7);
		InvokeRepeating("Fire",randomtime,randomtime);
		Direction = Random.Range(1,5);
		if(Health == 2)
		{
		// Values 5 to 9 out of 0 to 9 pass, so 5 chances in 10.
		randomreward = Random.Range(0,10);
		if(randomreward > 4)
		{
			color1();
		}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.timeScale != 0)
		{
		// Movement stops while the game is frozen at a time scale of 0.
		transform.Translate(0,-0.02f,0);
		}
		// Rotation is set again every frame, so it always matches Direction: 1 is 90°, 2 is 270°,
		// 3 is 180° and 4 is 0°.
		if(Direction == 1)
		{
		transform.rotation = Quaternion.Euler(0,0,90);
		}
		
		if(Direction == 2)
		{
		transform.rotation = Quaternion.Euler(0,0,270);
		}
		
		if(Direction == 3)
		{
		transform.rotation = Quaternion.Euler(0,0,180);
		}
		
		if(Direction == 4)
		{
		transform.rotation = Quaternion.Euler(0,0,0);
		}
	}
	
	void OnCollisionEnter2D(Collision2D col){
		if(Direction == 1)
		{
			// The loop draws again until the result differs from the current direction, so a
			// collision always turns the tank.
			do
			{
				Direction = Random.Range(1,5);
			}
			while(Direction==1);
		}
		
		else if(Direction == 2)
		{
			do
			{
				Direction = Random.Range(1,5);
			}
			while(Direction==2);
		}
		
		else if(Direction == 3)
		{
			do
			{
				Direction = Random.Range(1,5);
			}
			while(Direction==3);
		}
		
		else if(Direction == 4)
		{
			do
			{
				Direction = Random.Range(1,5);
			}
			while(Direction==4);
		}
	}
	
	void random(){
		// Unlike a collision, this can keep the same direction.
		Direction = Random.Range(1,5);
	}
	
	void Fire(){
		Instantiate(bullet,posbullet.position,posbullet.rotation);
	}
	
	
	/// <summary>
	/// color1 and color2 call each other every 0.4 seconds to flash the sprite. The loop ends when
	/// Health reaches 1: the sprite turns white and one reward drops.
	/// </summary>
	void color1()
	{
		if(Health == 1)
		{
			// This gives an index from 0 to 8, so pos must hold at least nine transforms.
			int point = Random.Range(0, 9);
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			Instantiate(reward,pos[point].position,pos[point].rotation);
		}
		else
		{
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0.5f,0.5f,1);
		Invoke("color2",0.4f);
		}
	}
	
	void color2()
	{
		if(Health == 1)
		{
			int point = Random.Range(0, 9);
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			Instantiate(reward,pos[point].position,pos[point].rotation);
		}
		else
		{
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
		Invoke("color1",0.4f);
		}
	}

}

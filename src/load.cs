/*
 * Stage-select screen. It hides each lock overlay whose stage key in PlayerPrefs is "on", and each
 * button method loads its stage only when that key is set.
 */
using UnityEngine;

public class load : MonoBehaviour {
	
	public GameObject LOCK1;
	public GameObject LOCK2;
	public GameObject LOCK3;
	public GameObject LOCK4;
	public GameObject LOCK5;
	
	// Use this for initialization
	void Start () {
		// stage1 is written before it is read, so LOCK1 is always hidden and getstage1 always
		// loads.
		PlayerPrefs.SetString("stage1","on");
		if(PlayerPrefs.GetString("stage1") == "on")
		{
			LOCK1.SetActive(false);
		}
		
		// The stage controllers' next methods set stage2 and stage3.
		if(PlayerPrefs.GetString("stage2") == "on")
		{
			LOCK2.SetActive(false);
		}
		if(PlayerPrefs.GetString("stage3") == "on")
		{
			LOCK3.SetActive(false);
		}
	}
	
	public void getstage1()
	{
		if(PlayerPrefs.GetString("stage1") == "on")
		{
		Application.LoadLevel("lave1");
		}
	}

	public void getstage2()
	{
		if(PlayerPrefs.GetString("stage2") == "on")
		{
		Application.LoadLevel("lave2");
		}
	}
	
	public void getstage3()
	{
		if(PlayerPrefs.GetString("stage3") == "on")
		{
		Application.LoadLevel("lave3");
		}
	}
}

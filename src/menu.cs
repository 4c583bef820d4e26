using UnityEngine;

public class menu : MonoBehaviour {
	public AudioSource sound;
	
	
	// Use this for initialization
	void Start () {
		// Resets carried lives to 2 each time the menu opens.
		PlayerPrefs.SetInt("h",2);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void startgame()
	{
		sound.Play();
		// The delay lets the click sound play before the scene changes.
		Invoke("a",0.7f);
	}
	
	public void exit()
	{
		Application.Quit();
	}
	
	void a()
	{
		Application.LoadLevel("load");
	}
}

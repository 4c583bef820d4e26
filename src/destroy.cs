using UnityEngine;

/// <summary>
/// Removes short-lived effects such as explosions two seconds after they appear.
/// </summary>
public class destroy : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		Destroy(gameObject,2);
	}
}

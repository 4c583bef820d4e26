using UnityEngine;

/// <summary>
/// Holds the bonus flag: a picked-up bonus sets it, an enemy shell hitting the player clears it.
/// </summary>
public class touch : MonoBehaviour {
	public bool rewad;
}

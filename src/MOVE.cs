using UnityEngine;

/// <summary>
/// Player movement and firing; keys are checked separately, so two held keys move diagonally and the
/// last one pressed sets the facing. Each press of Space fires one shell from posbullet.
/// </summary>
public class MOVE : MonoBehaviour {
	public GameObject bullet;
	public Transform posbullet;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKey(KeyCode.W))
		{
			// rotation.x and rotation.y are quaternion parts, not angles; they are 0 for a flat 2D
			// turn, so only z matters.
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x,transform.rotation.y,180));
			// 0.05 units per frame, so speed depends on frame rate.
			transform.position = new Vector2(transform.position.x,transform.position.y + 0.05f);		
		}
		
		if(Input.GetKey(KeyCode.S))
		{
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x,transform.rotation.y,0));
			transform.position = new Vector2(transform.position.x,transform.position.y - 0.05f);		
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x,transform.rotation.y,-90));
			transform.position = new Vector2(transform.position.x - 0.05f,transform.position.y);		
		}
		
		if(Input.GetKey(KeyCode.D))
		{
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x,transform.rotation.y,90));
			transform.position = new Vector2(transform.position.x+0.05f,transform.position.y);		
		}
		
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Instantiate(bullet,posbullet.position,posbullet.rotation);
		}
		
		
	}
}

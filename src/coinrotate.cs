using UnityEngine;

public class coinrotate : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		rotate();
	}

	/// <summary>
	/// Turns the coin about its vertical axis, 90 degrees a second of game time.
	/// </summary>
	private void rotate()
	{
		transform.Rotate(0, 90 * Time.deltaTime, 0);
	}
}

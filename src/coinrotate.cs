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
	/// Empty, so this component has no visible effect.
	/// </summary>
	private void rotate()
	{
	}
}

using UnityEngine;

public class helpbackground : MonoBehaviour
{
	private resizeToScreen resize;
	
	// Use this for initialization
	void Start ()
	{
		resize = GetComponent<resizeToScreen>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		setSize(openHelp.pause.getState());
	}
	
	public void setSize(int s)
	{
		// State -1 widens the help background for the picture view; every other state uses 1.5 on
		// both axes.
		if(s == -1)
		{
			resize.factor = new Vector2(2.8181818f, 1.8181818f);
		}
		
		else
		{
			resize.factor = new Vector2(1.5f, 1.5f);
		}
	}
	
	public void changePic(int s)
	{

	}
}

using UnityEngine;
using UnityEngine.UI;

public class groundJumpHintCode : MonoBehaviour
{
	private Text text;
	// Use this for initialization
	void Start ()
	{
		text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Shows or hides the ground-jump hint text.
	/// </summary>
	public void show(bool b)
	{
		text.enabled = b;
	}

	public bool isEnabled()
	{
		return text.enabled;
	}
}

using UnityEngine;

public class cloudFly : MonoBehaviour
{
	public Renderer rend;
	private float offset;

	// Use this for initialization
	void Start ()
	{
		rend = GetComponent<Renderer>();
		// A random starting offset keeps clouds from scrolling in sync.
		offset = Random.value;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scrolls the texture at 0.01 UV per second, about 100 seconds per full wrap.
		offset += Time.deltaTime*0.01f;
		rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 1));
	}
}

using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

/// <summary>
/// No behaviour yet; player is never assigned.
/// </summary>
public class tutorial : MonoBehaviour {

	FirstPersonController player;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

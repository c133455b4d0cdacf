/*
 * Switches the object's collider, renderer and light off for 120 seconds when deactivate is
 * called, then back on once the countdown runs out; during the wait it ramps the parent particle
 * system's particle cap back up.
 */
using UnityEngine;

public class respawn : MonoBehaviour {

	private float invisible;
	private bool active;
	private SphereCollider collider;
	private MeshRenderer meshRenderer;
	private Light light;
	private ParticleSystem parentParticleSystem;

	// Use this for initialization
	void Start () {
		invisible = 0f;
		collider = gameObject.GetComponent<SphereCollider> ();
		meshRenderer = gameObject.GetComponent<MeshRenderer> ();
		light = gameObject.GetComponent<Light> ();
		parentParticleSystem = gameObject.transform.parent.GetComponent <ParticleSystem>();
		collider.enabled = true;
		meshRenderer.enabled = true;
		light.enabled = true;
		parentParticleSystem.maxParticles = 10000;
	}
	
	// Update is called once per frame
	void Update () {
		timerManager ();
		// active starts false, so the first frame with no countdown calls activate; deactivate
		// clears it again, so reactivation happens once per cycle.
		if (!active && invisible <= 0 ) {
			active = true;
			activate();
		}
	}

	void timerManager(){
		if (invisible > 0){
			invisible -= Time.deltaTime;
			whileInvisible();
		}
	}

	public void deactivate(){
		invisible = 120;
		active = false;
		collider.enabled = false;
		meshRenderer.enabled = false;
		light.enabled = false;
		parentParticleSystem.maxParticles = 0;
		parentParticleSystem.enableEmission = false;
		parentParticleSystem.enableEmission = true;
	}

	private void activate(){
		collider.enabled = true;
		meshRenderer.enabled = true;
		light.enabled = true;
		parentParticleSystem.maxParticles = 10000;
	}

	private void whileInvisible(){
		// The ramp starts after 10% of the wait (12 s) has passed; at 30 s elapsed the cap is
		// 30/60*1000 = 500, reaching the 1000 clamp at 60 s.
		if ((120 - invisible) / 120 >= 0.1f) {
			parentParticleSystem.maxParticles = Mathf.Clamp (((int)((120 - invisible) / 60 * 1000)), 0, 1000);
		} 
	}

}

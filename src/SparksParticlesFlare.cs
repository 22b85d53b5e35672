/*
 * Shows the flare object for timeToDisableFlare seconds each time ActiveFlare is called. It also
 * switches the flare off every frame once the particle system stops playing.
 */
using UnityEngine;
using System.Collections;

public class SparksParticlesFlare: MonoBehaviour {

	ParticleSystem particles;
	[SerializeField] GameObject flare;
	[SerializeField] float timeToDisableFlare = .05f;

	void Start(){
		flare.SetActive (false);
		particles = GetComponent<ParticleSystem> ();
	}

	void Update(){
		if (particles.isPlaying == false) {
			flare.SetActive (false);

		}
	}

	public void ActiveFlare(){
		StartCoroutine (DisableFlare ());
	}

	IEnumerator DisableFlare(){
		if (flare != null) {
			flare.SetActive (true);
			yield return new WaitForSeconds (timeToDisableFlare);
			flare.SetActive (false);
		}
	}

}

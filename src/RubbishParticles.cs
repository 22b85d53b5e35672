/*
 * Sets the particles' start colour to the car body's material colour, and finds a CarVisuals in
 * the scene if none is assigned.
 */
using UnityEngine;

public class RubbishParticles  : MonoBehaviour{
	ParticleSystem particles;
	public CarVisuals carVisual;

	void Awake(){
		particles = GetComponent<ParticleSystem> ();
	}


	public void ChangeColor(){
		if (carVisual == null) {
			carVisual = FindObjectOfType<CarVisuals> ();
		}
		Color colorBody = carVisual.Body.renderer.material.color;
		particles.startColor = colorBody;
	}
}

/*
 * Stretches this particle system over the CameraController's camera bounds at z −50 and scales its
 * emission rate to that size. Every frame it sets each live particle's velocity to the level's
 * gravity vector times particleSpeed.
 */
using UnityEngine;

public class LevelParticles : MonoBehaviour {
	public float particleSpeed = 0.2f;

	private ParticleSystem myPSystem;
	private ParticleSystem.Particle[] particles;

	void Start () {
		Bounds bounds = FindObjectOfType<CameraController>().cameraBounds.bounds;
		transform.position = new Vector3(bounds.center.x, bounds.center.y, -50f);
		transform.localScale = new Vector3(bounds.size.x, bounds.size.y, 1f);

		myPSystem = this.RequireComponent<ParticleSystem>();
		// Example: bounds of 60 by 80 give a scale of (60, 80, 1) with magnitude about 100, so the
		// emission rate stays nearly the same.
		myPSystem.emissionRate = (transform.localScale.magnitude / 100) * myPSystem.emissionRate;
		// The buffer is sized once from maxParticles, and GetParticles fills no more than that.
		particles = new ParticleSystem.Particle[myPSystem.maxParticles];
	}
	
	void LateUpdate () 
	{
		int particleCount = myPSystem.GetParticles(particles);

		Vector2 particleVelocity = LevelManager.Instance().gravityVector;

		for (int i = 0; i < particleCount; ++i) {
			particles[i].velocity = particleVelocity * particleSpeed;
		}
		
		myPSystem.SetParticles(particles, particleCount);
	}
}

/*
 * Fades a set of particle systems in while the StoryPlayer is inside this trigger and out after it
 * leaves. Entering plays the systems and leaving stops them. Each LateUpdate moves one shared
 * alpha toward 1 or 0 and writes it either into every live particle's colour or into a named
 * material colour.
 */
using UnityEngine;

public class ParticleControllerZone : MonoBehaviour {

	public string colorName = string.Empty;
	public ParticleSystem[] particleSystems;
	public bool changeRendererColor = false;

	private bool fadeInParticles;
	private float particleAlpha;



	/// <summary>
	/// Stopped in Awake so nothing emits before the player enters.
	/// </summary>
	void Awake () {
		foreach(ParticleSystem ps in particleSystems)
		{
			ps.Stop();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
	
		if (other.GetComponent<StoryPlayer>())
		{
			foreach(ParticleSystem ps in particleSystems)
			{
				ps.Play();
			}
			fadeInParticles = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D other) 
	{	
		if (other.GetComponent<StoryPlayer>())
		{
			foreach(ParticleSystem ps in particleSystems)
			{
				ps.Stop();
			}
			fadeInParticles = false;
		}
	}
	
	void LateUpdate () 
	{
		if(fadeInParticles)
		{
			// Alpha moves by 5 per second, so a full fade takes 0.2 s, and it is clamped to the
			// range 0 to 1.
			particleAlpha = Mathf.Min(1f, particleAlpha + 5 * Time.deltaTime);
			
			foreach(ParticleSystem ps in particleSystems)
			{
				if(!changeRendererColor)
				{
					// Each particle's colour is replaced with white at the current alpha, so any
					// colour the system gave it is overwritten.
					ParticleSystem.Particle[] particles = 
						new ParticleSystem.Particle[ps.particleCount];
					ps.GetParticles(particles);
					
					for(int i = 0; i < particles.Length; i++)
					{
						particles[i].color = 
							new Color(1f, 1f, 1f, particleAlpha);
					}
					ps.SetParticles(particles, particles.Length);
				}
				else
				{
					// In renderer mode only the alpha of the material colour property named
					// colorName is changed, and an empty name does nothing. Renderer.material
					// gives each renderer its own material instance.
					if(colorName != string.Empty)
					{
						Color col = ps.GetComponent<Renderer>().material.GetColor(colorName);
						ps.GetComponent<Renderer>().material.SetColor(colorName, new Color(col.r, col.g, col.b, particleAlpha));
					}
				}
			}
		}
		else
		{
			// Stop only ends emission: particles already alive remain and keep fading out here.
			particleAlpha = Mathf.Max(0f, particleAlpha - 5 * Time.deltaTime);
			
			foreach(ParticleSystem ps in particleSystems)
			{
				if(!changeRendererColor)
				{
					ParticleSystem.Particle[] particles = 
						new ParticleSystem.Particle[ps.particleCount];
					ps.GetParticles(particles);
					
					for(int i = 0; i < particles.Length; i++)
					{
						particles[i].color = 
							new Color(1f, 1f, 1f, particleAlpha);
					}
					ps.SetParticles(particles, particles.Length);
				}
				else
				{
					if(colorName != string.Empty)
					{
						Color col = ps.GetComponent<Renderer>().material.GetColor(colorName);
						ps.GetComponent<Renderer>().material.SetColor(colorName, new Color(col.r, col.g, col.b, particleAlpha));
					}
				}
			}
		}
	}
}

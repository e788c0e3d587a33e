// Stand-in for the Unity engine's ParticleSystem, written for this project: particles are emitted, aged and moved as game time passes, and never drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public Color color;
			public float remainingLifetime;
		}

		public bool playOnAwake = true;
		public float emissionRate = 10f;
		public int maxParticles = 1000;
		public float startLifetime = 5f;
		[System.NonSerialized] bool? playing;
		[System.NonSerialized] List<Particle> particles = new List<Particle>();
		[System.NonSerialized] float last = -1f, due;

		bool emitting { get { return playing ?? playOnAwake; } }

		void Awake() { last = Time.time; }

		// Catches up with the game time passed since the system was last looked at.
		void Advance()
		{
			float dt = last < 0f ? 0f : Time.time - last;
			last = Time.time;
			if (dt <= 0f || !gameObject.activeInHierarchy)
				return;
			for (int i = particles.Count - 1; i >= 0; i--)
			{
				Particle p = particles[i];
				p.remainingLifetime -= dt;
				p.position += p.velocity * dt;
				if (p.remainingLifetime > 0f)
					particles[i] = p;
				else
					particles.RemoveAt(i);
			}
			if (!emitting)
				return;
			for (due += emissionRate * dt; due >= 1f && particles.Count < maxParticles; due -= 1f)
				particles.Add(new Particle { position = transform.position, remainingLifetime = startLifetime });
			due = Mathf.Min(due, 1f);
		}

		public bool isPlaying { get { Advance(); return emitting; } }
		public int particleCount { get { Advance(); return particles.Count; } }

		public void Play() { Advance(); playing = true; }
		public void Stop() { Advance(); playing = false; }

		public int GetParticles(Particle[] into)
		{
			Advance();
			int count = Mathf.Min(into.Length, particles.Count);
			particles.CopyTo(0, into, 0, count);
			return count;
		}

		public void SetParticles(Particle[] from, int size)
		{
			particles = new List<Particle>(from);
			particles.RemoveRange(size, particles.Count - size);
		}
	}
}

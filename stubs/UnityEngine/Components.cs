// Stand-in for Unity's built-in components the game touches: Animator, AudioSource, Collider, SpriteRenderer, ParticleSystem.
namespace UnityEngine
{
	// No animations here.
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value)
		{
		}
	}

	// Plays nothing: holds what it was told.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// A collider makes an object touchable (see UICamera.Click).
	public class Collider : Component
	{
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
		}
	}
}

/*
 * Plays one-shot sounds through an AudioSource that its Awake adds to its own object.
 */
using UnityEngine;

namespace Five
{
	public class AudioManager : Singleton<AudioManager>
	{
		AudioSource source;

		void Awake()
		{
			source = gameObject.AddComponent<AudioSource>();
		}

		public void Play(AudioClip clip)
		{
			source.PlayOneShot(clip);
		}
	}
}

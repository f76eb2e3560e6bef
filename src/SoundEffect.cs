/*
 * Keeps one sound player across scene loads and, when the player's sfx setting is on, plays a
 * random clip from a Resources folder.
 */
using UnityEngine;

// Звуковые эффекты: случайный звук из набора Sounds/<набор>
public class SoundEffect : MonoBehaviour
{
	public static SoundEffect Instance = null;

	public static string Click = "click";
	public static string Drop = "drop";

	AudioSource audioSource;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			audioSource = gameObject.GetComponent<AudioSource>();
		}
		else if (Instance != this)
		{
			// Any later copy destroys its own object, so Instance stays the first one.
			Destroy(gameObject);
		}
	}

	public void PlaySoundRandom(string soundSet)
	{
		if (!ControlGame.Instance.playerData.sfxOn)
		{
			return;
		}

		// Clips are loaded again on every call; an empty or missing folder plays nothing.
		AudioClip[] clips = Resources.LoadAll<AudioClip>("Sounds/" + soundSet);
		if (clips.Length > 0)
		{
			audioSource.clip = clips[Random.Range(0, clips.Length)];
			audioSource.Play();
		}
	}
}

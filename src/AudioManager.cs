/*
 * Static audio helpers: Awake caches this object's AudioSource for other scripts, and the static
 * flags musicOn and effectOn gate playback, so effects are skipped while off and music still
 * starts but is muted by volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioSource audioSource;
	public  static bool musicOn;
	public static bool effectOn = true;
	
	void Awake ()
	{
		audioSource = GetComponent (typeof(AudioSource)) as AudioSource;
	}

	public static void PlayEffectAtPoint( AudioClip clip){
		if (effectOn)
			AudioSource.PlayClipAtPoint (clip, Vector3.zero);
	}

	public static void PlayBackgroundMusic (AudioSource source, AudioClip clip)
	{
		// Music is always started, then muted or unmuted, so changing musicOn later only changes
		// the volume and never restarts the clip.
		PlaySourceClip (source, clip);
		if (musicOn)
			UnmuteMusic (source);
		else 
			MuteMusic (source);
	}

	public static void PlayEffect(AudioSource source, AudioClip clip){
		if (effectOn)
			PlaySourceClip (source, clip);
	}

	private static void PlaySourceClip (AudioSource source, AudioClip clip)
	{
		source.clip = clip;
		source.Play ();
	}

	public static void PlayButtonSound ()
	{
		AudioClip clip = Resources.Load ("Audio/pressbutton") as AudioClip;
		PlayEffectAtPoint (clip);
	}

	public static void UnmuteMusic (AudioSource source)
	{
		source.volume = 1f;
	}
	public static void MuteMusic (AudioSource source)
	{
		source.volume = 0;
	}
}

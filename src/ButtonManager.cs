/*
 * Handles the main-menu buttons: each press plays the click sound, and the buttons start the game
 * after a delay, toggle the credits popup, open web pages and flip the music and effects settings,
 * keeping AudioManager's static flags, the button icons and PlayerPrefs in step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
	public Sprite playMusicSprite;
	public Sprite muteMusicSprite;
	public Image musicImage;

	public Sprite playSoundFXSprite;
	public Sprite muteSoundFXSprite;
	public Image soundFXImage;

	public GameObject creditsPopup;

	void Start ()
	{
		// The flag is set on first so that a saved 0 flips it off through the toggle, which also
		// swaps the icon and mutes the source.
		AudioManager.musicOn = true;
		if (PlayerPrefs.GetInt ("musicOn", 1) == 0)
			OnOffMusic ();

		AudioManager.effectOn = true;
		if (PlayerPrefs.GetInt ("soundFXOn", 1) == 0)
			OnOffSoundFX();
	}
	
	public void StartGame ()
	{
		AudioManager.PlayButtonSound();
		StartCoroutine (startGameCoroutine ());
	}
	private IEnumerator startGameCoroutine ()
	{
		Debug.Log ("startGameCoroutine");
		// The scene loads half a second after the press, while the button sound started in
		// StartGame plays.
		yield return new WaitForSeconds (0.5f);
		
		Application.LoadLevel ("Level 01");
	}

	public void CreditsPressed(){
		AudioManager.PlayButtonSound();
		ShowHideCredits ();
	}
	
	public void ShowHideCredits ()
	{
		if (creditsPopup.activeSelf) {
			creditsPopup.SetActive (false);
		} else {
			creditsPopup.SetActive (true);
		}
	}

	public void FacebookPage ()
	{
		gotoWebPage ("fb://profile/000000000000000");
	}

	public void LanneroPage ()
	{
		gotoWebPage ("http://studio.example/");
	}

	public void TwitterPage ()
	{
		gotoWebPage ("http://twitter.com/");
	}

	private void gotoWebPage (string address)
	{
		Application.OpenURL (address);
	}

	public void MuteMusicPressed(){
		OnOffMusic ();
		AudioManager.PlayButtonSound();
	}

	void OnOffMusic ()
	{
		if (AudioManager.musicOn) {
			AudioManager.musicOn = false;
			musicImage.sprite = muteMusicSprite;
			// Muting only sets the cached source's volume to zero, so the clip keeps playing.
			AudioManager.MuteMusic (AudioManager.audioSource);
		} else {
			AudioManager.musicOn = true;
			musicImage.sprite = playMusicSprite;
			AudioManager.UnmuteMusic (AudioManager.audioSource);
		}
		PlayerPrefs.SetInt ("musicOn", AudioManager.musicOn ? 1 : 0);
	}

	public void MuteSoundFxPressed(){

		OnOffSoundFX();
		// Effects are toggled before the click, so turning them off silences this click and
		// turning them on plays it.
		AudioManager.PlayButtonSound();
	}
	
	void OnOffSoundFX ()
	{
		if (AudioManager.effectOn) {
			AudioManager.effectOn = false;
			soundFXImage.sprite = muteSoundFXSprite;
		} else {
			AudioManager.effectOn = true;
			soundFXImage.sprite = playSoundFXSprite;
		}
		
		PlayerPrefs.SetInt ("soundFXOn", AudioManager.effectOn ? 1 : 0);
	}

	public void LeaderboardPressed(Image image){
		AudioManager.PlayButtonSound();
		SocialScript.ShowLeaderboard (image);
	}
}

/*
 * Keeps on/off flags for sound and music. Each toggle call flips its flag, swaps the button sprite
 * and shows or hides the matching container; two more methods open the configured social links
 * with Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

	[Header("Sound n Music Containers")]
	public GameObject SoundsContainer;
	public GameObject MusicContainer;

	[Header ("Sound & Music Images")]
	public Image SoundImage;
	public Image MusicImage;

	[Header ("Sound Sprites")]
	public Sprite SoundOn;
	public Sprite SoundOff;

	[Header("Sound Variables")]
	bool soundOn;

	[Header ("Music Sprites")]
	public Sprite MusicOn;
	public Sprite MusicOff;

	[Header("Music Variables")]
	bool musicOn;

	[Header ("Facebook n Twitter Links")]
	public string facebookLink;
	public string twitterLink;

	// Use this for initialization
	void Start () {
		// Both flags start on without touching sprites or containers, so the first toggle call
		// switches that channel off.
		soundOn = true;
		musicOn = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ChangeSoundState (){
		soundOn = !soundOn;

		if (soundOn) {
			SoundImage.sprite = SoundOn;
			SoundsContainer.SetActive (true);
		} else {
			SoundImage.sprite = SoundOff;
			// Deactivating the container also disables every object beneath it.
			SoundsContainer.SetActive (false);
		}
	}

	public void ChangeMusicState (){
		musicOn = !musicOn;

		if (musicOn) {
			MusicImage.sprite = MusicOn;
			MusicContainer.SetActive (true);
		} else {
			MusicImage.sprite = MusicOff;
			MusicContainer.SetActive (false);
		}
	}

	public void OpenFacebookURL (){
		Application.OpenURL (facebookLink);
	}

	public void OpenTwitterURL (){
		Application.OpenURL (twitterLink);
	}
}

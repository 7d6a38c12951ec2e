/*
 * Gives other code one method per sound effect, each playing its assigned AudioSource, plus a
 * gradual stop for the throttle.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	[Header ("Audio Sources")]
	public AudioSource Gem;
	public AudioSource Throttle;
	public AudioSource Brake;
	public AudioSource Explode;
	public AudioSource Button;

	[Space(30)]
	public AudioSource Unlock;
	public AudioSource Flip;
	public AudioSource BackToMenu;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayGemSound () {
		Gem.Play ();
	}

	public void PlayThrottleSound () {
		Throttle.Play ();
	}

	public void StopThrottleSound () {
		// Each call moves the volume 10% of the way to zero (1.0, then 0.9, then 0.81), so it has
		// to be called repeatedly until the volume reaches 0.01 or below, when the source is
		// stopped.
		if (Throttle.volume > 0.01f) {
			Throttle.volume = Mathf.Lerp (Throttle.volume, 0, 0.1f);
		} else {
			Throttle.Stop ();
		}
	}

	public void PlayBrakeSound () {
		Brake.Play ();
	}

	public void PlayExplodeSound () {
		Explode.Play ();
	}

	public void PlayButtonSound () {
		Button.Play ();
	}

	public void PlayUnlockedSound () {
		Unlock.Play ();
	}

	public void PlayFlipSound () {
		Flip.Play ();
	}

	public void PlayBackToMenuSound () {
		BackToMenu.Play ();
	}
}

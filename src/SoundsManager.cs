/*
 * Plays music and sound effects through two AudioSources, one for effects and one for music, and
 * keeps their volumes in PlayerPrefs. Callers reach it through Instance, which uses the scene's
 * copy or creates one from a Resources prefab. Init restores the saved volumes and starts a menu
 * track, and ToGamePlay and ToMainMenu later swap the track. All effects share one source, so each
 * new effect replaces the one playing.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	private static SoundsManager _instance;
	public AudioSource SourceAudio_sounds, SourceAudio_music;
	public AudioClip ButtonClip; //Default BTN
	public AudioClip NITRO;
	public AudioClip[] InGameBGs, MainMenuBGs;


	public static SoundsManager Instance{
		get{
			// Looks for an existing copy in the scene first, so a second one is only made from the
			// "SoundsManager" prefab when none is found.
			if(_instance == null)
				_instance = FindObjectOfType<SoundsManager>();

			if(_instance == null)
				_instance = (Instantiate(Resources.Load("SoundsManager")) as GameObject).GetComponent<SoundsManager>();
			return _instance;
		}
	}

	void Start(){
		// Keeps the object alive across scene loads, so music keeps playing and Instance stays
		// valid after a scene change.
		DontDestroyOnLoad (this.gameObject);
		
	}

	public void Init () {
        // Missing keys default to full volume (1). Each setter also writes the value back to
        // PlayerPrefs, so the keys exist after the first Init.
        Instance.SoundsVolume(PlayerPrefs.GetFloat("SoundsVolume", 1f));
        Instance.MusicVolume(PlayerPrefs.GetFloat("MusicVolume", 1f));
		if (MainMenuBGs.Length > 0) {
			// The integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1
			// or 2.
			SourceAudio_music.clip = MainMenuBGs [Random.Range (0, MainMenuBGs.Length)];
			SourceAudio_music.Play ();
		}
	}
	public void ToGamePlay(){
		if (InGameBGs.Length > 0) {
			SourceAudio_music.clip = InGameBGs [Random.Range (0, InGameBGs.Length)];
			SourceAudio_music.Play ();
		}
	}
	public void ToMainMenu(){
		if (MainMenuBGs.Length > 0) {
			SourceAudio_music.clip = MainMenuBGs [Random.Range (0, MainMenuBGs.Length)];
			SourceAudio_music.Play ();
		}
	}

	
	// Update is called once per frame
	void Update () {
	}


	public void PlaySound(AudioClip clip){
		SourceAudio_sounds.clip = clip;
		SourceAudio_sounds.Play ();
	}
	public void PlayNitroSound(){
		SourceAudio_sounds.clip = NITRO;
		SourceAudio_sounds.Play ();
	}
	public void StopNitroSound(){
		// Stops only while NITRO is still the loaded clip, so a button or other sound that
		// replaced it is not cut off.
		if (SourceAudio_sounds.clip == NITRO)
			SourceAudio_sounds.Stop ();
	}
	public void PlayDefaultSound(){
	}

	public void PlayButtonSound(){
		SourceAudio_sounds.clip = ButtonClip;
		SourceAudio_sounds.Play ();
	}

	public void SoundsVolume(float vol){
		SourceAudio_sounds.volume = vol;
		PlayerPrefs.SetFloat("SoundsVolume", vol);
	}
	public void MusicVolume(float vol){
		SourceAudio_music.volume = vol;
		PlayerPrefs.SetFloat("MusicVolume", vol);
	}

}

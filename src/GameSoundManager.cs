/*
 * Plays background music and sound effects and stores their two volumes with ES3. Music uses one
 * dedicated source and fades through DOTween; plain effects use a shared source, while named or
 * looping effects take a source from a pool and are registered in dicSource under the clip name. A
 * coroutine watches each pooled source and returns it once it stops. Volumes are read on start, or
 * written with their defaults when the file is missing, and every setter saves both.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class GameSoundManager : MonoBehaviour
{
	public static GameSoundManager instance;
	public AudioDictionary audioDic;
	/// <summary>
	/// Holds one pooled source per clip name; a second request for a name that is still registered
	/// is ignored.
	/// </summary>
	public Dictionary<string,AudioSource> dicSource=new Dictionary<string,AudioSource>();
	/// <summary>
	/// Most idle pooled sources kept; a released source that finds this many idle ones already is
	/// destroyed.
	/// </summary>
	private int audioPoolCount = 6;
	[SerializeField]protected List<AudioSource> unusedSoundAudioSourceList;
	[SerializeField]private List<AudioSource> usedSoundAudioSourceList;
	private AudioSource musicAudioSource;
	private AudioSource audioSource;

	public float musicVolume=1f;
	public float soundVolume=1f;
	string path;
	ES3Settings settings;



	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		musicAudioSource = this.gameObject.AddComponent<AudioSource> ();
		audioSource = this.gameObject.AddComponent<AudioSource> ();

		unusedSoundAudioSourceList=new List<AudioSource> ();
		usedSoundAudioSourceList=new List<AudioSource> ();

		path = DataService.instance.GetFillPath(true);
		settings=DataService.instance.GetES3Settings();
		if(ES3.FileExists(path,settings)){
			readData();
		}else{
			saveData();
		}
	}
	public void saveData(){
		ES3.Save<float> ("musicVolume",musicVolume,path,settings);
		ES3.Save<float> ("soundVolume",soundVolume,path,settings);
	}
	void readData(){
		// A missing key loads as 1.
		musicVolume= ES3.Load<float> ("musicVolume", path,1f,settings);
		soundVolume= ES3.Load<float> ("soundVolume", path,1f,settings);
	}
	public void setNewVolume_music(float _value){
		musicVolume = _value;
		musicAudioSource.volume = musicVolume;
		saveData ();
	}
	public void setNewVolume_sound(float _value){
		soundVolume = _value;
		audioSource.volume = soundVolume;
		saveData ();
	}

	//Music
	public void playMusic (AudioClip clip, bool loop = true)
	{
		if (clip == null) {
			Debug.LogError ("This Clip is empty. Please select the correct Clip.");
			return;
		}
		// Fades the current music to 0 over 0.5 s, then swaps the clip, restores musicVolume and
		// starts playback.
		DOTween.To (() => musicAudioSource.volume, 
			value => musicAudioSource.volume = value, 
			0, 
			0.5f).OnComplete (() => {
				musicAudioSource.clip = clip;
				musicAudioSource.clip.LoadAudioData ();
				musicAudioSource.loop = loop;
				musicAudioSource.volume=musicVolume;
				musicAudioSource.Play ();
				DOTween.To(()=>musicAudioSource.volume,
					value=>musicAudioSource.volume=value,
					musicVolume,
					0.5f);
		});
	}
	public virtual void playOneShot (AudioClip clip, bool newAudio = false,float _volume=1f)
	{
		if (clip == null) {
			Debug.LogError ("This Clip is empty. Please select the correct Clip.");
			return;
		}
		// With newAudio the clip plays on a pooled source; without it the shared source plays it
		// once with a scaled volume. Example: soundVolume 0.8 and _volume 0.5 give 0.4.
		if (newAudio) {
			if(!dicSource.ContainsKey(clip.name)){
					if (unusedSoundAudioSourceList.Count == 0) {
					addAudioSource ();
					}
					AudioSource AS = unusedToUsed();
					AS.clip = clip;
					AS.clip.LoadAudioData ();
					AS.volume=soundVolume*_volume;
					AS.loop = false;
					AS.Play ();
					dicSource.Add(clip.name, AS);
					StartCoroutine (waitPlayEnd(clip.name));
			}
			return;
		}
		audioSource.PlayOneShot (clip,soundVolume*_volume);
	}
	/// <summary>
	/// A looping source keeps isPlaying true, so it stays in dicSource and out of the pool until
	/// stopAudio stops it.
	/// </summary>
	public virtual void playOneShot_loop(AudioClip clip,bool isLoop=true,float _volume=1f){
		if (clip == null) {
			Debug.LogError ("This Clip is empty. Please select the correct Clip.");
			return;
		}
		if(!dicSource.ContainsKey(clip.name)){
			if (unusedSoundAudioSourceList.Count == 0) {
				addAudioSource ();
			}
			AudioSource AS = unusedToUsed();
			AS.clip = clip;
			AS.clip.LoadAudioData ();
			AS.volume=soundVolume*_volume;
			AS.loop = isLoop;
			AS.Play ();
			dicSource.Add(clip.name, AS);
			StartCoroutine (waitPlayEnd(clip.name));
		}
	}
	/// <summary>
	/// Stopping is enough: the waiting coroutine releases the source and the name on a later frame.
	/// </summary>
	public void stopAudio(string audioName){
		if(dicSource.ContainsKey(audioName)){
			Debug.Log("stopAudio");
			dicSource [audioName].Stop ();
		}
	}

	public void stopMusic()
	{
		musicAudioSource.Stop();
	}

	public void stopSound()
	{
		audioSource.Stop();
	}

	public virtual void stopOtherSound(){
		for (int i = 0; i < usedSoundAudioSourceList.Count; i++) {
			usedSoundAudioSourceList[i].Stop ();
		}
	}


	public void pauseMusic()
	{
		musicAudioSource.Pause();
	}

	public void unPauseMusic()
	{
		musicAudioSource.UnPause();
	}

	/// <summary>
	/// Checks every frame until the source stops, then returns it to the pool and frees the clip
	/// name.
	/// </summary>
	protected IEnumerator waitPlayEnd(string audioName){
		yield return new WaitUntil (() => {return !dicSource[audioName].isPlaying;});
		usedToUnused (dicSource[audioName]);
		dicSource.Remove (audioName);
	}
	/// <summary>
	/// Callers reach this only with an empty idle list, so it adds a new source there for
	/// unusedToUsed to take.
	/// </summary>
	protected AudioSource addAudioSource(){
		if (unusedSoundAudioSourceList.Count != 0) {
			return unusedToUsed ();
		}
		AudioSource audioSource = this.gameObject.AddComponent<AudioSource> ();
		unusedSoundAudioSourceList.Add (audioSource);
		return audioSource;
	}
	/// <summary>
	/// Moves the first idle source to the used list; the idle list must not be empty.
	/// </summary>
	protected AudioSource unusedToUsed(){
		AudioSource audioSource = unusedSoundAudioSourceList [0];
		unusedSoundAudioSourceList.RemoveAt (0);
		usedSoundAudioSourceList.Add (audioSource);
		return audioSource;
	}
	void usedToUnused(AudioSource audioSource){
		usedSoundAudioSourceList.Remove (audioSource);
		if (unusedSoundAudioSourceList.Count >= audioPoolCount) {
			Destroy (audioSource);
			return;
		}
		unusedSoundAudioSourceList.Add (audioSource);
	}
}

/*
 * Controls volume and muting for lists of sound and music sources, and plays gameplay clips. The
 * volumes are kept in PlayerPrefs under "SoundVolume" and "MusicVolume". Start gives both a
 * default of 1 on first run, applies them to every listed source, and copies them into the
 * settings sliders. Slider changes write the prefs and apply them again. Level-end methods play a
 * one-shot clip through SoundAudioSource and mute the music.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
[Serializable]
public class SoundConfig {
    public AudioSource m_AudioSource;
    /// <summary>
    /// This is a per-source cap multiplied by the stored volume. For example, a stored 0.5 with
    /// maxVolume 0.8 gives a volume of 0.4.
    /// </summary>
    public float maxVolume=1;

}
public class SoundManager : MonoBehaviour {
    public static SoundManager instance;
    public List<SoundConfig> _AudioSources;
    public SoundConfig[] _MusicAudioSources;

    [Space(5)]
    [Header("Sound/ Music Buttons in MainMenu Settings")]
    public GameObject SoundsSlider;
    public GameObject MusicSlider;

    [Space(5)]
    [Header("For Gameplay Sounds")]
    public AudioClip AchievementSound;
    public AudioClip LevelCompleteClip;
    public AudioClip LevelFailClip;
    public AudioClip TimesUpClip;
    public AudioClip PressureBrakeClip;

    [Space(5)]
    public AudioSource SoundAudioSource;
    public AudioSource MusicAudioSource;
    public AudioSource PressureBrakeAudioSource;
    public AudioSource TrainEngineAudioSource;
    public AudioSource TrafficAmbiance;

    public bool isPressureBrake;

    bool shouldDestroyOnLoad = true;



    // Use this for initialization
    void Awake () {
            MakeSingleton();
    }
    /// <summary>
    /// The newest instance wins. An earlier, different instance's whole GameObject is destroyed and
    /// this one replaces it.
    /// </summary>
    public void MakeSingleton() { 
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(instance.gameObject);
            instance = this;
        }
    }
    public void MakeSingleton(bool _shouldDestroyOnLoad) { 
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(instance.gameObject);
            instance = this;
        }
        // The setter marks the object to survive scene loads when false. Setting true later does
        // not undo that.
        ShouldDestroyOnLoad = _shouldDestroyOnLoad;

    }
    public bool ShouldDestroyOnLoad
    {
        get { return shouldDestroyOnLoad; }
        set
        {
            shouldDestroyOnLoad = value;
            if (!shouldDestroyOnLoad) {
                DontDestroyOnLoad(this.gameObject);
            }
        }
    }

    void Start () {
        // Both keys are seeded with full volume so a first run does not read the missing-key
        // default of 0.
        if (!PlayerPrefs.HasKey("SoundVolume")) {
            PlayerPrefs.SetFloat("SoundVolume", 1);
        }
        if (!PlayerPrefs.HasKey("MusicVolume")) {
            PlayerPrefs.SetFloat("MusicVolume", 1);
        }


        setAudio();
        setMusic();
        if (SoundsSlider) {
            SoundsSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SoundVolume");
        }
        if (MusicSlider) {
            MusicSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("MusicVolume");
        }
    }
    void Update() { 

    
    }

    public void setAudio() {
		for(int a = 0; a < _AudioSources.Count; a++){
            // Entries whose AudioSource is unassigned are skipped.
            if (_AudioSources[a].m_AudioSource)
            {
                _AudioSources[a].m_AudioSource.volume = PlayerPrefs.GetFloat("SoundVolume") * _AudioSources[a].maxVolume;
            }
		}
	}
    void SetObjectActive( GameObject m_object, bool shouldSetActive) {

        if (m_object == null) {
            return;
        }
        m_object.SetActive(shouldSetActive);
    }
	void setMusic () {
        for(int a = 0; a < _MusicAudioSources.Length; a++)
        {
            _MusicAudioSources[a].m_AudioSource.volume = PlayerPrefs.GetFloat("MusicVolume") * _MusicAudioSources[a].maxVolume;
		}
	}

	public void MuteSounds(bool shouldMute)
	{
		for(int a = 0; a < _AudioSources.Count; a++){
            if (_AudioSources[a].m_AudioSource)
            {
                _AudioSources[a].m_AudioSource.mute = shouldMute;
            }
		}
	}
    public void MuteMusicSounds(bool shouldMute)
    {
        for(int a = 0; a < _MusicAudioSources.Length; a++)
        {
            _MusicAudioSources[a].m_AudioSource.mute = shouldMute;
        }
    }
    /// <summary>
    /// The given source gets shouldMute and every other non-null listed source gets the opposite.
    /// For example, (SoundAudioSource, false) unmutes it and mutes the rest.
    /// </summary>
    public void MuteSound(AudioSource _source,bool shouldMute) {
        for (int a = 0; a < _AudioSources.Count; a++) {
            if (_AudioSources[a].m_AudioSource) {
                if (_source == _AudioSources[a].m_AudioSource) {
                    _AudioSources[a].m_AudioSource.mute = shouldMute;
                }
                else {
                    _AudioSources[a].m_AudioSource.mute = !shouldMute;
                }
            }
        }
    }
    public void playOneShot(AudioSource _audioSource , AudioClip _clip)
    {
        _audioSource.PlayOneShot(_clip);
    }

    public void PlaySound( AudioSource _source , bool shouldPlay)
    {
        if (_source == null) {
            return;
        }
        if(shouldPlay){
            // Play is skipped while the source is already playing, so repeated calls do not
            // restart it from the beginning.
            if(!_source.isPlaying){
                _source.Play();
            }
        }
        else{
            _source.Stop();
        }
    }

    public void TurnOnSounds() {
        // This needs SoundsSlider assigned. The slider value is the one that gets saved.
        SoundsSlider.GetComponent<Slider>().value = 1;
        OnSoundValueChanged();
    }
    public void TurnOffSounds() {
        SoundsSlider.GetComponent<Slider>().value = 0;
        OnSoundValueChanged();
    }
    public void TurnOnMusic() {
        MusicSlider.GetComponent<Slider>().value = 1;
        OnMusicValueChanged();
    }
    public void TurnOffMusic() {
        MusicSlider.GetComponent<Slider>().value = 0;
        OnMusicValueChanged();
    }
	public void OnSoundValueChanged()
	{
		PlayerPrefs.SetFloat("SoundVolume", SoundsSlider.GetComponent<Slider>().value);
		setAudio();
	}
   public void OnMusicValueChanged()
	{
		PlayerPrefs.SetFloat("MusicVolume", MusicSlider.GetComponent<Slider>().value);
		setMusic();
	}

    public void SetAchievementSound() {
        playOneShot(SoundAudioSource, AchievementSound);
    }

    public void SetHandBrakeSound() {
        // The clip plays only while the flag is set and nothing is already playing, so calls made
        // every frame do not stack the clip.
        if (!PressureBrakeAudioSource.isPlaying && isPressureBrake) {
            playOneShot(PressureBrakeAudioSource, PressureBrakeClip);
        }
    }
    /// <summary>
    /// When shouldPlay is false, the pitch drops by 0.01 per call while it is above 0. For example,
    /// from 1.0 it takes about 100 calls to reach 0. The source is kept playing in both cases.
    /// </summary>
    public void PlayTrainEngineSound( bool shouldPlay , float pitch) {
        if (shouldPlay) {
            TrainEngineAudioSource.pitch = pitch;
        }
        else if(TrainEngineAudioSource.pitch >0){
            TrainEngineAudioSource.pitch -= .01f;
        }
        PlaySound(TrainEngineAudioSource, true);
    }
    
    public void SetLevelCompleteSound() {
        Debug.Log("More no: " + LevelCompleteClip.name);
        playOneShot(SoundAudioSource, LevelCompleteClip);
        MuteMusicSounds(true);
        // After the music is muted, SoundAudioSource is unmuted and all other listed sound sources
        // are muted.
        MuteSound(SoundAudioSource, false);
    }
    public void SetLevelFailSound() {
        Debug.Log("More no: " + LevelCompleteClip.name);
        playOneShot(SoundAudioSource, LevelFailClip);
        // Unlike level complete, the other sound-effect sources keep their mute state.
        MuteMusicSounds(true);
    }
    public void SetTimesUpSound() {
        Debug.Log("More no: " + LevelCompleteClip.name);
        playOneShot(SoundAudioSource, TimesUpClip);
        MuteMusicSounds(true);
    }


}

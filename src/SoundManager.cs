using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// One persistent object that owns one music source and a new AudioSource for every sound it plays.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private AudioSource MusicSource;
    private Coroutine musicDelay;
    private Coroutine fadeOut;
    /// <summary>
    /// IDs of the sounds playing now. It may hold duplicates, one per source started with that ID.
    /// </summary>
    public List<int> currentSFXID = new List<int>();
    
    public int currentMusicID;

    public AudioMixerGroup musicMix;
    public AudioMixerGroup SFXMix;

    /// <summary>
    /// Default levels in decibels, used until SlidersMix changes them.
    /// </summary>
    public static float volumeMusic = 0f;
    public static float volumeSFX = -10f;

    #region Awake/Trigger
    public Dat_Sounds data;
    public static SoundManager Instance = null;      //Static instance of SoundManager which allows it to be accessed by any other script.
    /// <summary>
    /// The first instance is kept. Any later copy destroys its own object, so each scene may hold
    /// its own copy.
    /// </summary>
    private void Awake()                            //Awake is always called before any Start functions
    {
        if (Instance == null)                       //Check if instance already exists
            Instance = this;                        //if not, set instance to this
        else if (Instance != this)                  //If instance already exists and it's not this:
            Destroy(gameObject);                    //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.

        DontDestroyOnLoad(gameObject);             //Sets this to not be destroyed when reloading scene
    }

    #endregion

    #region Start&VariousFunction
    private void Start()
    {
        // Created in Start, not Awake, so music calls made from Awake would find no source.
        MusicSource = gameObject.AddComponent<AudioSource>();
        MusicSource.outputAudioMixerGroup = musicMix;
        musicMix.audioMixer.SetFloat("musicVol", volumeMusic);
        SFXMix.audioMixer.SetFloat("sfxVol", volumeSFX);
    }

    /// <summary>
    /// Plays sound clipID from data.AudioSFX. A sound that does not loop removes itself once its
    /// length has passed; a looping one lasts until StopBGM. Returns null if the clip is not
    /// loaded.
    /// </summary>
    public AudioSource Play(int clipID, bool loop = false, AudioMixerGroup mixer = null)
    {
        AudioClip clipToPlay = data.AudioSFX[clipID];
        if (mixer == null) mixer = SFXMix;
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.outputAudioMixerGroup = mixer;
        // The ID is added before the load check and taken off again when the clip fails to play.
        currentSFXID.Add(clipID);
        newAudio.clip = clipToPlay;
        newAudio.loop = loop;
        if (newAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            newAudio.Play();
            if (loop == false)
            { StartCoroutine(DeleteSource(newAudio, clipToPlay, clipID)); return newAudio; }
            return newAudio;
        }
        else { Debug.LogError("Error : Unable to load SFX : ", newAudio.clip); currentSFXID.Remove(clipID); Destroy(newAudio); return null; }
    }

    /// <summary>
    /// Replaces the current music. With a nonzero wait it starts after that many seconds.
    /// </summary>
    public void PlayMusic(int clipID, bool loop = false, AudioMixerGroup mixer = null, float wait = 0f)
    {
        // Cancels pending delayed music; the sound cleanups go on.
        if (musicDelay != null) StopCoroutine(musicDelay);
        if(wait == 0f)
        {
            if(mixer == null) { mixer = musicMix; }
            // A null slot in the table quietly leaves the current music alone.
            if(data.AudioMusic[clipID] == null) { return; }
            // A fade-out still running would lower and then stop the new music.
            if (fadeOut != null) StopCoroutine(fadeOut);
            MusicSource.volume = 1;
            AudioClip clipToPlay = data.AudioMusic[clipID];
            currentMusicID = clipID;
            MusicSource.clip = clipToPlay;
            MusicSource.loop = loop;
            MusicSource.outputAudioMixerGroup = mixer;
            if (MusicSource.clip.loadState == AudioDataLoadState.Loaded)
            { MusicSource.Play();}
            else
            { Debug.LogError("Error : Unable to load Music", MusicSource.clip); }
        }
        else
        {
            musicDelay = StartCoroutine(PlayMusicDelay(clipID, loop, mixer, wait));
        }
    }
    IEnumerator PlayMusicDelay(int clipID, bool loop, AudioMixerGroup mixer, float wait)
    {
        yield return new WaitForSeconds(wait);
        // wait is now left at its default 0, so this plays at once.
        PlayMusic(clipID, loop, mixer);
    }

    public void StopMusic()
    {
        if (MusicSource == null)
        {
            return;
        }

        if (MusicSource.clip != null)
        {
            fadeOut = StartCoroutine(FadeOutMusic());
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Lowers the volume by 1 per second, so a full fade takes about one second. It uses scaled
    /// time and stalls while paused.
    /// </summary>
    IEnumerator FadeOutMusic()
    {
        while (MusicSource.volume > 0f)
        {
            MusicSource.volume -= Time.deltaTime;
            yield return null;
        }

        MusicSource.Stop();
        MusicSource.clip = null;
        // Volume goes back to 1 so the next PlayMusic is heard.
        MusicSource.volume = 1;
        // 0 means no music.
        currentMusicID = 0;
    }

    IEnumerator DeleteSource(AudioSource audio, AudioClip clip, int clipID)
    {
        yield return new WaitForSeconds(clip.length);
        currentSFXID.Remove(clipID);
        Destroy(audio);
    }

    //Only Kill BGM
    public void StopBGM(int clip)
    {
        AudioSource[] songsInGame = gameObject.GetComponents<AudioSource>(); //getting all the audiosources attached to the gameobject
        foreach (AudioSource audioS in songsInGame)//Select the concerned clip
        {
            if (audioS.clip == data.AudioSFX[clip])
            {
                currentSFXID.Remove(clip);
                Destroy(audioS);
            }
        }
    }

    public int GetCurrentMusicID()
    {
        return currentMusicID;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers that change it change the manager's state.
    /// </summary>
    public List<int> GetCurrentSFXID()
    {
        return currentSFXID;
    }

    public bool isMusicPlaying()
    {
        if (MusicSource.isPlaying)
            return true;
        return false;
    }

    /// <summary>
    /// Silences both groups without touching the saved levels that UnMuteAll restores.
    /// </summary>
    public void MuteAll()
    {
        musicMix.audioMixer.SetFloat("musicVol", -80f);
        SFXMix.audioMixer.SetFloat("sfxVol", -80f);
    }

    public void UnMuteAll()
    {
        musicMix.audioMixer.SetFloat("musicVol", volumeMusic);
        SFXMix.audioMixer.SetFloat("sfxVol", volumeSFX);
    }
    #endregion
}

/*
 * Plays looping menu and gameplay music and short sound effects through a pool of AudioSources,
 * one for each clip registered in MusicClipDefines. The component keeps itself as a singleton that
 * survives scene loads. Init must run once before any play call, because it configures both music
 * sources and builds the pool that PlaySound walks. Most play calls return early when the saved
 * _IsMusicMute flag is set, while stop calls act regardless of it.
 */
using UnityEngine;

public class MusicGameController : MonoBehaviour
{
    public static MusicGameController Instance;
    [Header("Max Audio Source Tracks")]
    public int MaxAudioTracks;
    public AudioSource[] AudioSources { get; private set; }
    public AudioSource MusicGamePlay;
    public AudioSource MusicMenu;
    float volumeDefault = 0.1f;
    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its own GameObject so
    /// that Instance keeps pointing at the first one.
    /// </summary>
    void Awake()
    {

        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    public void Init()
    {
        MusicClipDefines.Instance.Init();

        MusicMenu.loop = true;
        MusicMenu.playOnAwake = false;
        MusicMenu.spatialBlend = 0f;
        MusicMenu.volume = volumeDefault;

        MusicGamePlay.loop = true;
        MusicGamePlay.playOnAwake = false;
        MusicGamePlay.spatialBlend = 0f;
        MusicGamePlay.volume = volumeDefault;

        // The pool size follows the clip count, so 12 registered clips create 12 extra
        // AudioSources on this GameObject; any inspector value of MaxAudioTracks is overwritten.
        MaxAudioTracks = MusicClipDefines.Instance.ListAudioClip.Count;
        AudioSources = new AudioSource[MaxAudioTracks];
        for (int i = 0; i < MaxAudioTracks; i++)
        {
            var audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.spatialBlend = 0f;
            AudioSources[i] = audioSource;
        }

        MusicBackGroudPlay();
    }
    public void MusicInGamePlay()
    {
        if (SaveGameManager.SaveDataGame._IsMusicMute)
            return;
        MusicGamePlay.Play();
        MusicGamePlay.volume = volumeDefault;

    }
    public void MusicInGameStop()
    {
        MusicGamePlay.Stop();
    }
    public void MusicBackGroudPlay()
    {
        if (SaveGameManager.SaveDataGame._IsMusicMute)
            return;
        MusicMenu.Play();
        MusicMenu.volume = volumeDefault;
    }
    public void MusicBackGroudStop()
    {
        MusicMenu.Stop();
    }
    /// <summary>
    /// Unlike MusicBackGroudPlay, this ignores the mute flag.
    /// </summary>
    public void MusicBackGroudButtonMusic()
    {
        MusicMenu.Play();
        MusicMenu.volume = volumeDefault;
    }
    public void PlaySoundOneShort(string name,float volume = 1)
    {
        var index = MusicClipDefines.Instance.ListNameReturnIndex(name);
        PlaySound(MusicClipDefines.Instance.ListAudioClip[index],volume);
    }
    /// <summary>
    /// Uses the first idle source. If every pooled source is already playing, the clip is dropped
    /// without playing. The volume is set on the source itself, so it scales the one-shot.
    /// </summary>
    public void PlaySound(AudioClip clip, float volume = 1)
    {
        if (SaveGameManager.SaveDataGame._IsMusicMute)
            return;
        var audioSources = AudioSources;
        var len = audioSources.Length;
        for (var i = 0; i < len; i++)
        {
            var audioSource = audioSources[i];
            if (!audioSource.isPlaying)
            {
                audioSource.volume = volume;
                audioSource.PlayOneShot(clip);
                break;
            }
        }
    }
}

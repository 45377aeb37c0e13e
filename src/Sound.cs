/*
 * Plays short effects as one-shots on a lazily created AudioSource and drops repeats of the same
 * clip that come too soon. A dictionary keyed by clip holds the real time each clip last played.
 * Play compares that time against the requested pause before playing the clip and stamping the new
 * time. Volume is read from the profile at Start and changed through SetVolume.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sound : MonoBehaviour
{
    private static float volume;

    private static Sound _instance;   
    
    /// <summary>
    /// Spam не ставить одну и тоже музыку, пока звук не будет озвучен.
    /// </summary>
    private Dictionary<AudioClip, float> pauseSound = new Dictionary<AudioClip, float>();

    #region Функции для управления, воспроизведением звуков

    private static Sound instance {
        get {
            if (!_instance) {
                GameObject _sound = new GameObject("Sound");
                _instance = _sound.AddComponent<Sound>();
                _sound.AddComponent<AudioSource>();
            }
            return _instance;
        }
    }
        
    /// <summary>
    /// Uses a minimum gap of 0.1 s between repeats of the same clip.
    /// </summary>
    public static void Play(AudioClip clip)
    {
        Play(clip, 0.1f);
    }

    public static void Play(AudioClip[] clips)
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be picked.
        int nomberClip = UnityEngine.Random.Range(0, clips.Length);
        Play(clips[nomberClip], 0.1f);
    }

    /// <summary>
    /// Example with pause 0.1: a clip played at 5.00 s is skipped if asked for again at 5.05 s, and
    /// is played and restamped at 5.11 s. Time.realtimeSinceStartup ignores timeScale, so the gap
    /// holds while the game is paused. PlayOneShot lets different clips overlap.
    /// </summary>
    public static void Play(AudioClip clip, float pause)
    {
        bool play = false;

        if (instance.pauseSound.ContainsKey(clip))
        {
            if (Time.realtimeSinceStartup > instance.pauseSound[clip] + pause)
            {
                play = true;
                instance.pauseSound.Remove(clip);
            }
        }
        else
        {
            play = true;
        }

        if (play)
        {
            if (!instance.pauseSound.ContainsKey(clip))
            {
                instance.pauseSound.Add(clip, Time.realtimeSinceStartup);
            }
            else
            {
                instance.pauseSound[clip] = Time.realtimeSinceStartup;
            }

            instance.audio.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Values outside 0..1 are ignored. The static copy is what GetVolume returns.
    /// </summary>
    public static float SetVolume {
        set {
            if (value <= 1 && value >= 0) {
                instance.audio.volume = value;
                volume = value;
            }
        }
    }

    public static float GetVolume {
        get {
            return volume;
        }
    }

    #endregion

    #region Функции жц

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        // The stored profile volume is applied to the AudioSource once the component starts.
        volume = Profile.Settings.VolumeSound;
        audio.volume = volume;
    }

    #endregion
}

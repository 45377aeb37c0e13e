/*
 * Plays one background track at a time through a lazily created object that has its own
 * AudioSource and survives scene loads, fading its volume in and out from Update. Callers start a
 * track with Play or PlaySmooth, swap tracks with PlayReplace, or fade out with PlayStopSmooth.
 * PlayReplace fades the current track out and then fades the new one in. When a level track fades
 * to silence, its position and identity are kept in static fields, so a later PlaySmooth of the
 * same track resumes there. Each frame, TimeEnd checks the level countdown and asks for the
 * time-end track when fifteen seconds remain, then SmoothCikl steps the fade.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    // Нужно чтоб оставлять трек в одном моменте.

    #region Приватные переменные

    private static float setTime = 0f;
    private static Music _instance;
    /// <summary>
    /// oldMusic and setTime hold the track and position saved when game music last reached silence.
    /// PlaySmooth seeks to setTime only when the new track equals oldMusic.
    /// </summary>
    private static MusicList oldMusic = MusicList.None;
    /// <summary>
    /// When true, the next fade to silence does not save the position. Play and the no-argument
    /// PlayStopSmooth reset it to false.
    /// </summary>
    private static bool noSaveTime;

    MusicList getMusicTipe;
    
    /// <summary>
    /// timeOver marks that the countdown has entered its last fifteen seconds. timeOverMusicReplace
    /// makes the switch to the time-end track happen only once for each such crossing.
    /// </summary>
    bool timeOver;
    bool timeOverMusicReplace;   
    /// <summary>
    /// Direction of the fade run by SmoothCikl: true raises volume toward levelVolume, false lowers
    /// it to zero.
    /// </summary>
    bool smoothPlay;
    float volume;
    /// <summary>
    /// Track to start once the fade-out reaches zero. None means the music just stops at silence.
    /// </summary>
    MusicList replace;
    /// <summary>
    /// Target of the fade-in, taken from the profile setting or from SetVolume.
    /// </summary>
    float levelVolume;

    #endregion

    #region Функции для управления, воспроизведением музыки

    /// <summary>
    /// Builds an object named Music carrying this component and an AudioSource on first use. It
    /// also does so after that object is destroyed, because Unity's bool check treats a destroyed
    /// object as false.
    /// </summary>
    private static Music instance {
        get {
            if (!_instance) {
                GameObject _music = new GameObject("Music");
                _instance = _music.AddComponent<Music>();
                _music.AddComponent<AudioSource>();
            }
            return _instance;
        }
    }

    public static MusicList GetPlaying {
        get {
            return instance.getMusicTipe;
        }
    }

    /// <summary>
    /// Starts the track silent and lets SmoothCikl raise it by deltaTime each frame, so at
    /// levelVolume 1 the fade-in takes about one second of ControllerGamePause time. Play runs
    /// first, so IsGameMusic refers to the new track. For example, if LevelMusic2 was saved at 42
    /// s, PlaySmooth(LevelMusic2) resumes at 42 s.
    /// </summary>
    public static void PlaySmooth(MusicList music)
    {
        instance.volume = 0f;
        instance.audio.volume = 0f;
        Play(music);
        instance.smoothPlay = true;

        if (IsGameMusic && music == oldMusic)
        {
            instance.audio.time = setTime;
        }        
    }

    /// <summary>
    /// Only arms the fade-out and names the next track. The actual switch happens in SmoothCikl
    /// when the volume reaches zero.
    /// </summary>
    public static void PlayReplace(MusicList music)
    {
        instance.smoothPlay = false;
        instance.replace = music;
    }

    /// <summary>
    /// Остановить воспроизведение и сохранить время (в случе если игровой музыки).
    /// </summary>
    public static void PlayStopSmooth()
    {
        // Fades out with no replacement. Clearing noSaveTime makes a level track store its
        // position when it reaches silence.
        noSaveTime = false;
        instance.smoothPlay = false;
        instance.replace = MusicList.None;
    }

    /// <summary>
    /// Остановить воспроизведение и не сохранить время (в случе если игровой музыки).
    /// </summary>
    /// <param name="notSaveTime"> Если ложь, то проиграться снова. </param>
    public static void PlayStopSmooth(bool notSaveTime)
    {
        // True stops this fade-out from overwriting the saved track and position.
        noSaveTime = notSaveTime;

        instance.smoothPlay = false;
        instance.replace = MusicList.None;
    }

    /// <summary>
    /// Starts the track at once at the current AudioSource volume; None is ignored. GameOver and
    /// Win play once; every other track loops.
    /// </summary>
    public static void Play(MusicList music)
    {
        if (music != MusicList.None)
        {            
            instance.getMusicTipe = music;
            instance.audio.clip = GetAudioClip(music);

            switch (music)
            { 
                case MusicList.GameOver:
                case MusicList.Win:
                    instance.audio.loop = false;
                    break;

                default:
                    instance.audio.loop = true;
                    break;
            }            

            // Menu and end-game music discard the saved level position, so level music played
            // after them starts from zero.
            ResetOldTime(music);

            instance.audio.Play();
            // A no-save request applies only to the fade-out that was in progress, so starting any
            // track clears it.
            noSaveTime = false;
        }
    }

    private static void ResetOldTime(MusicList music)
    {
        if (music == MusicList.MenuMusic || music == MusicList.EndGame)
        {
            setTime = 0f;
            oldMusic = MusicList.None;
        }
    }

    /// <summary>
    /// Values outside 0..1 are ignored. A valid value also moves the fade target, so later fade-ins
    /// rise to the new level.
    /// </summary>
    public static float SetVolume {
        set {
            if (value <= 1 && value >= 0) {
                instance.levelVolume = value;
                instance.volume = value;
                instance.audio.volume = value;                
            }
        }
    }

    public static float SetTime {
        set {
            instance.audio.time = value;            
        }
    }

    #endregion

    #region Функции поиска музыки 

    /// <summary>
    /// Returns the clip assigned on ControllerMusic.thisLink for the track. None and any unlisted
    /// value give null.
    /// </summary>
    static AudioClip GetAudioClip(MusicList music)
    {
        if (music == MusicList.LevelMusic1)
        {
            return ControllerMusic.thisLink.LevelMusic1;
        }

        if (music == MusicList.LevelMusic2)
        {
            return ControllerMusic.thisLink.LevelMusic2;
        }

        if (music == MusicList.LevelMusic3)
        {
            return ControllerMusic.thisLink.LevelMusic3;
        }

        if (music == MusicList.LevelMusic4)
        {
            return ControllerMusic.thisLink.LevelMusic4;
        }

        if (music == MusicList.LevelMusic5)
        {
            return ControllerMusic.thisLink.LevelMusic5;
        }

        if (music == MusicList.BossMusic)
        {
            return ControllerMusic.thisLink.BossMusic;
        }

        if (music == MusicList.GameOver)
        {
            return ControllerMusic.thisLink.GameOver;
        }

        if (music == MusicList.MenuMusic)
        {
            return ControllerMusic.thisLink.MenuMusic;
        }

        if (music == MusicList.ModeCheckpointMusic)
        {
            return ControllerMusic.thisLink.ModeCheckpointMusic;
        }

        if (music == MusicList.ModeEscapeMusic)
        {
            return ControllerMusic.thisLink.ModeEscapeMusic;
        }

        if (music == MusicList.ModeMaseMusic)
        {
            return ControllerMusic.thisLink.ModeMaseMusic;
        }

        if (music == MusicList.TimeEnd)
        {
            return ControllerMusic.thisLink.TimeEnd;
        }

        if (music == MusicList.Win)
        {
            return ControllerMusic.thisLink.Win;
        }

        if (music == MusicList.EndGame)
        {
            return ControllerMusic.thisLink.EndGame;
        }

        return null;
    }

    #endregion

    #region Свойства только для чтения      

    /// <summary>
    /// True for level, boss and mode tracks, and also for None. Only these tracks save and resume
    /// their position and run the time-limit check.
    /// </summary>
    static bool IsGameMusic {
        get
        {
            if (GetPlaying == MusicList.GameOver)
            {
                return false;
            } 
            
            if (GetPlaying == MusicList.MenuMusic)
            {
                return false;
            }

            if (GetPlaying == MusicList.TimeEnd)
            {
                return false;
            }

            if (GetPlaying == MusicList.Win)
            {
                return false;
            }

            if (GetPlaying == MusicList.EndGame)
            {
                return false;
            }

            return true;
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
        // Keeps the music object across scene loads, so playback and fades continue through level
        // changes.
        DontDestroyOnLoad(gameObject);
        // The fade target comes from the stored profile setting. The AudioSource volume itself
        // changes only through fades or SetVolume.
        levelVolume = Profile.Settings.VolumeMusic;        
    }

    void Update()
    {
        // TimeEnd runs first, so a replace it requests is acted on by the fade step in the same
        // frame.
        TimeEnd();
        SmoothCikl();
    }

    #endregion

    #region Плавное проигрывание, прерывания

    /// <summary>
    /// Fades in at deltaTime per frame and fades out at twice that rate, so dropping from 1 to 0
    /// takes about half a second of ControllerGamePause time.
    /// </summary>
    void SmoothCikl()
    {
        if (smoothPlay)
        {
            if (volume < levelVolume)
            {
                volume += ControllerGamePause.deltaTime;
                if(volume >= levelVolume)
                {
                    volume = levelVolume;
                }

                audio.volume = volume;
            }
        }
        else
        {
            if (volume > 0)
            {
                volume -= ControllerGamePause.deltaTime * 2;

                if (volume <= 0)
                {
                    volume = 0;
                    
                    // At silence, a level track records where it stopped unless noSaveTime is set.
                    if (IsGameMusic && !noSaveTime)
                    {                        
                        setTime = audio.time;
                        oldMusic = GetPlaying;
                    }

                    // The replacement starts at the zero volume set below. smoothPlay then flips
                    // from false to true, so it fades in.
                    if (replace != MusicList.None)
                    {
                        Play(replace);
                        smoothPlay = !smoothPlay;
                        replace = MusicList.None;
                    }
                }

                audio.volume = volume;
            }           
        }       
    }

    #endregion    

    #region Отсчёт времени

    /// <summary>
    /// Runs only while game music plays and the game is not paused, and never for checkpoint-mode
    /// music. Reaching 0 minutes and 15 seconds or less sets timeOver and requests the time-end
    /// track once. Seconds above 15 clear both flags so a later crossing can trigger again. While
    /// the time-end track plays, IsGameMusic is false, so no further checks run until game music
    /// returns.
    /// </summary>
    void TimeEnd()
    {
        if (IsGameMusic && !ControllerGamePause.Pause)
        {
            if (GetPlaying != MusicList.ModeCheckpointMusic)
            {
                if (timeOver && ControllerLevel.thisLink.timeSecondsToEnd > 15)
                {
                    timeOverMusicReplace = false;
                    timeOver = false;
                }

                if (!timeOver && ControllerLevel.thisLink.timeMinutesToEnd == 0 && ControllerLevel.thisLink.timeSecondsToEnd <= 15)
                {
                    timeOver = true;
                }

                if (timeOver && !timeOverMusicReplace)
                {
                    timeOverMusicReplace = true;
                    PlayReplace(MusicList.TimeEnd);
                }
            }
        }
    }

    #endregion
}

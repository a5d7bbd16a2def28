/*
 * Shared scene setup for music, audio settings and camera fade hooks. Awake publishes the
 * component in Instance. Start calls Initialize, which subscribes the two fade handlers to
 * CameraController.Instance, so the camera's Awake must already have run. Initialize then either
 * reuses an existing object named MusicPlayer or spawns one and applies the sound and music
 * settings stored in PlayerPrefs. Subclasses override the virtual members to react to fades or
 * change playback.
 */
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// GameController - class used to handle common behavious of game
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController Instance;
        public static string ValIsMusicOn = "IsMusicOn";
        protected static string ValIsSoundOn = "IsSoundOn";
        protected static string ValVolumne = "Volume";
        #region Tuners
        public AudioClip Music;
        public GameObject MusicPlayer;
        public bool IsInputEnabled = true;
        #endregion

        protected AudioSource _musicSource;
        protected GameObject _spawnedMusicPlayer;

        protected bool _musicEnabled;

        /// <summary>
        /// Unity's Awake()
        /// </summary>
        public virtual void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Unity's Start()
        /// </summary>
        public void Start()
        {
            Initialize();
        }

        protected virtual void Initialize()
        {
            Instance = this;
            CameraController.Instance.FadeInComplete += HandleFadeInComplete;
            CameraController.Instance.FadeOutComplete += HandleFadeOutComplete;

            // An existing MusicPlayer only has its AudioSource taken; its clip, volume and
            // playback state are left untouched, and the preferences below are not read.
            _spawnedMusicPlayer = GameObject.Find("MusicPlayer");
            if (_spawnedMusicPlayer != null)
                _musicSource = _spawnedMusicPlayer.GetComponent<AudioSource>();
            else
            {
                // Naming the spawned copy MusicPlayer lets a later GameObject.Find by that name
                // locate it.
                _spawnedMusicPlayer = Instantiate(MusicPlayer);
                _spawnedMusicPlayer.name = "MusicPlayer";
                _musicSource = _spawnedMusicPlayer.GetComponent<AudioSource>();
                _musicSource.clip = Music;
                // When the sound key is missing, sound is switched on with volume 1 as defaults; a
                // missing music key also defaults to on.
                if (!PlayerPrefs.HasKey(ValIsSoundOn))
                {
                    PlayerPrefs.SetInt(ValIsSoundOn, 1);
                    PlayerPrefs.SetFloat(ValVolumne, 1);
                    PlayerPrefs.Save();
                }
                if (!PlayerPrefs.HasKey(ValIsMusicOn))
                {
                    PlayerPrefs.SetInt(ValIsMusicOn, 1);
                }

                // Music plays only when both the sound and music settings are 1. With sound off
                // the listener is muted and paused, whatever the music setting is.
                if (PlayerPrefs.GetInt(ValIsSoundOn) == 1)
                {
                    AudioListener.pause = false;
                    AudioListener.volume = PlayerPrefs.GetFloat(ValVolumne);
                    if (PlayerPrefs.GetInt(ValIsMusicOn) == 1)
                    {
                        PlayMusic();
                    }
                }
                else
                {
                    AudioListener.volume = 0;
                    AudioListener.pause = true;
                }
            }
        }

        /// <summary>
        /// These are empty hooks, called when the camera finishes a fade, for subclasses to
        /// override.
        /// </summary>
        protected virtual void HandleFadeInComplete(CameraController sender)
        {

        }

        protected virtual void HandleFadeOutComplete(CameraController sender)
        {
        }

        public virtual void PlayMusic()
        {
            _musicSource.Play();
            _musicEnabled = true;
        }

        public virtual void PauseMusic()
        {
            _musicSource.Pause();
        }

        public void SetText(string labelName, string text)
        {
            // If no object with that name or no TextMesh on it is found, this line throws.
            GameObject.Find(labelName).GetComponent<TextMesh>().text = text;
        }
    }
}

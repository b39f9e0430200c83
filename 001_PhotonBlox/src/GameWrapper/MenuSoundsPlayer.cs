/*
 * Plays menu music and sound effects from one object that survives scene loads, and can delay a
 * scene change so a click sound can finish first. Music runs on the AudioSource attached to this
 * object, while one-shot effects and speech go through the separate SfxPlayer source, each scaled
 * by the matching ratio in GameConfig. Update runs two independent countdowns: one loads a stored
 * scene and may destroy this object, and the other starts or swaps the music after the delay given
 * to PlayMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace GameWrapper
{
    [RequireComponent(typeof(AudioSource))]
    public class MenuSoundsPlayer : MonoBehaviour
    {
        public AudioClip SelectionSound;
        public float DefaultFxVolume = 1.0f;
        public float DefaultSpeechVolume = 1.0f;
        public AudioClip BackSound;
        public float BackSoundVolume = 1.0f;
        public float LoadSceneDelay = 1.0f;

        /// <summary>
        /// Effects and speech play here rather than on the music source, so one-shots never
        /// interrupt or replace the current music clip.
        /// </summary>
        public AudioSource SfxPlayer;

        AudioSource _audioSource;

        string _sceneToGo = string.Empty;
        /// <summary>
        /// Seconds left before _sceneToGo loads; zero or less means no load is pending.
        /// </summary>
        float _timeCount;
        bool _autoDispose;

        // Use this for initialization
        void Awake()
        {
            // Keeps the player alive through scene loads; Dispose is the only place here that
            // destroys it.
            DontDestroyOnLoad(gameObject);
            _audioSource = GetComponent<AudioSource>();
        }

        // Update is called once per frame
        float _musicTimeCount;
        AudioClip _nextAudioClip;
        void Update()
        {
            if (_timeCount > 0)
            {
                _timeCount -= Time.deltaTime;

                // Fires once, because the count then stays at or below zero until a new scene
                // request arms it again.
                if (_timeCount <= 0)
                {
                    SceneManager.LoadScene(_sceneToGo);

                    if (_autoDispose)
                    {
                        Dispose();
                    }
                }
            }

            if (_musicTimeCount > 0)
            {
                _musicTimeCount -= Time.deltaTime;

                if (_musicTimeCount <= 0)
                {
                    // When the requested clip is already set, the running track is left alone, so
                    // the music carries on across scenes instead of restarting.
                    if (_audioSource.clip == _nextAudioClip)
                    {
                        if (!_audioSource.isPlaying)
                        {
                            _audioSource.Play();
                        }
                    }
                    else
                    {
                        _audioSource.clip = _nextAudioClip;
                        // Volume is taken from GameConfig only when a new clip is swapped in;
                        // SetMusicVolume changes it afterwards.
                        _audioSource.volume = GameConfig.Instance.MusicVolumeRatio;
                        _audioSource.Play();
                    }
                }
            }
        }

        public void Dispose()
        {
            GetComponent<AudioSource>().Stop();
            Destroy(gameObject);
        }

        #region Player Functions
        /// <summary>
        /// Update starts the clip once the delay has run down, or on the next frame for a delay of
        /// zero or less, but the loop flag applies at once, even to the clip already playing.
        /// </summary>
        public void PlayMusic(AudioClip clip, bool loop, float delay)
        {
            _audioSource.loop = loop;
            _nextAudioClip = clip;

            // A different clip is stopped now so that silence covers the delay, while the same
            // clip keeps playing.
            if (_audioSource.clip != _nextAudioClip)
            {
                //stop current music
                _audioSource.Stop();
            }

            _musicTimeCount = Mathf.Max(delay, float.Epsilon);
        }

        public void StopMusic()
        {
            _audioSource.Stop();
        }

        public void PlaySoundFxOneShot(AudioClip clip)
        {
            PlaySoundFxOneShot(clip, DefaultFxVolume);
        }

        public void PlaySoundFxOneShot(AudioClip clip, float volume)
        {
            // The volume is scaled by the effects ratio; for example, volume 0.8 with
            // SfxVolumeRatio 0.5 plays at 0.4.
            SfxPlayer.GetComponent<AudioSource>().PlayOneShot(clip, volume * GameConfig.Instance.SfxVolumeRatio);
        }

        public void PlaySoundSpeechOneShot(AudioClip clip)
        {
            PlaySoundSpeechOneShot(clip, DefaultSpeechVolume);
        }

        public void PlaySoundSpeechOneShot(AudioClip clip, float volume)
        {
            SfxPlayer.GetComponent<AudioSource>().PlayOneShot(clip, volume * GameConfig.Instance.SpeechVolumeRatio);
        }

        public void PlaySelectionSound()
        {
            PlaySelectionSound(string.Empty, false);
        }

        public void PlaySelectionSound(string loadScene, bool autoDispose)
        {
            _autoDispose = autoDispose;

            // An empty scene name only plays the sound and leaves any pending load untouched,
            // though _autoDispose is still overwritten.
            if (loadScene != string.Empty)
            {
                _sceneToGo = loadScene;
                // The delay lets the sound play before Update loads the scene.
                _timeCount = LoadSceneDelay;
            }

            SfxPlayer.GetComponent<AudioSource>().PlayOneShot(SelectionSound,
                DefaultFxVolume * GameConfig.Instance.SfxVolumeRatio);
        }

        public void PlayBackSound()
        {
            PlayBackSound(string.Empty, false);
        }

        public void PlayBackSound(string loadScene, bool autoDispose)
        {
            _autoDispose = autoDispose;

            if (loadScene != string.Empty)
            {
                _sceneToGo = loadScene;
                _timeCount = LoadSceneDelay;
            }

            SfxPlayer.GetComponent<AudioSource>().PlayOneShot(BackSound, BackSoundVolume * GameConfig.Instance.SfxVolumeRatio);
        }

        public void SetMusicVolume(float volume)
        {
            // Sets only the music source's volume; GameConfig is not changed here.
            _audioSource.volume = volume;
        }
        #endregion

        public void OnGamePause(object dispatcher)
        {
            GetComponent<AudioSource>().Pause();
        }

        public void OnGameResume(object dispatcher)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}

/*
 * Shows the splash screen: it waits for the Start button or OnStartButtonDown, plays StartSound,
 * and loads the bootstrap scene after GameStartDelay seconds. Clearing _isNotExiting on the first
 * press keeps later presses from restarting the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameWrapper
{
    public class Splash : MenuScreen
    {
        public AudioClip StartSound;
        public float GameStartDelay = 1.0f;

        int _currentTitleFrameIndex;
        int _lastTitleFrameIndex;
        float _startTimeCount;
        bool _isNotExiting = true;
        bool _startWasPressed;

        void Update()
        {
            if (_startTimeCount > 0)
            {
                _startTimeCount -= Time.deltaTime;

                if (_startTimeCount <= 0)
                {
                    print("Exit");
                    SceneManager.LoadScene("00-bootstrap");
                }
            }
            else
            {
                if (_isNotExiting)
                {
                    // A press from a UI button is held in a flag and picked up on the next frame.
                    if (_startWasPressed || Input.GetButtonDown("Start"))
                    {
                        _isNotExiting = false;
                        _startTimeCount = GameStartDelay;
                        _menuSoundsManager.MenuSoundsPlayer.PlaySoundFxOneShot(StartSound);
                    }
                }
            }
        }

        public void OnStartButtonDown()
        {
            _startWasPressed = true;
        }

        /// <summary>
        /// Loads the main menu directly and skips the countdown.
        /// </summary>
        public void CallMenu()
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}

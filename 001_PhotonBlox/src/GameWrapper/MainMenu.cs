/*
 * Handles the main menu buttons. Each one plays the selection sound through the persistent
 * MenuSoundsPlayer and then loads its scene at once, so the sound keeps playing after the switch.
 * Play stops the menu music first, and Quit asks the application to close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace GameWrapper
{
    public class MainMenu : MenuScreen
    {
        public string PlayButtonScene;

        public override void Awake()
        {
            base.Awake();
        }

        public override void Start()
        {
            base.Start();
        }

        public void OnPlayButtonClicked()
        {
            // The sound is played without a scene name, so MenuSoundsPlayer arms no delayed load
            // and this method does the loading itself.
            playSelectionSound();

            _menuSoundsManager.MenuSoundsPlayer.StopMusic();

            SceneManager.LoadScene(PlayButtonScene);
        }

        public void OnHelpButtonClicked()
        {
            playSelectionSound();
            SceneManager.LoadScene("Help");
        }

        public void OnOptionsButtonClicked()
        {
            playSelectionSound();
            SceneManager.LoadScene("Options");
        }

        public void OnCreditsButtonClicked()
        {
            playSelectionSound();
            SceneManager.LoadScene("Credits");
        }

        public override void OnQuitButtonClicked()
        {
            playSelectionSound();
            Application.Quit();
        }

        #region Private Functions
        void playSelectionSound()
        {
            _menuSoundsManager.MenuSoundsPlayer.PlaySelectionSound();
        }
        #endregion
    }
}

/*
 * Runs the options screen: it binds the effects, music and speech sliders and the help toggle to
 * GameConfig, previews effects and speech while their controls are selected, and saves the
 * settings on leaving. Awake hooks each control's OptionSelection callback to OnOptionSelected,
 * which records the choice and arms a countdown. Update then replays the test clip after each
 * delay for as long as Fx or Speech stays selected. The slider handlers write ratios into
 * GameConfig, which MenuSoundsPlayer reads each time it plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace GameWrapper
{
    public class Options : MenuScreen
    {
        public float TestFxDelay;
        public float TestSpeechDelay;
        public float TestFxVolume;
        public float TestSpeechVolume;

        public AudioClip TestFxClip;
        public AudioClip TestSpeechClip;

        public Slider FXs;
        public Slider Music;
        public Slider Speech;

        public Toggle HelpEnabled;

        public Button Quit;

        OptionSelection.Names _optionSelected;

        /// <summary>
        /// Seconds until the next preview clip plays; zero stops the repeat.
        /// </summary>
        float _timeCount;

        public override void Awake()
        {
            base.Awake();
            // Every listed control must carry an OptionSelection component, or GetComponent
            // returns null and the assignment throws.
            setSelectionCallback(Quit);
            setSelectionCallback(FXs);
            setSelectionCallback(Music);
            setSelectionCallback(Speech);
            setSelectionCallback(HelpEnabled);
        }

        public override void Start()
        {
            // The controls are filled from GameConfig before the base Start runs.
            setValuesByGameConfig();
            base.Start();
        }

        void Update()
        {
            switch (_optionSelected)
            {
                case OptionSelection.Names.Fx:
                case OptionSelection.Names.Speech:
                    handleAudioRepeat();
                    break;
            }
        }

        public void OnOptionSelected(OptionSelection.Names optionName)
        {
            print(optionName.ToString() + " was selected.");
            // Update reads this value every frame to decide whether previews run.
            _optionSelected = optionName;

            if (_optionSelected == OptionSelection.Names.Fx)
            {
                // With no test clip, the countdown stops.
                _timeCount = (TestFxClip != null) ? TestFxDelay : 0;
            }
            else if (_optionSelected == OptionSelection.Names.Speech)
            {
                _timeCount = (TestSpeechClip != null) ? TestSpeechDelay : 0;
            }
            else
            {
                //We stop the time count
                _timeCount = 0;
            }
        }

        public void OnFxValueChanged(float value)
        {
            // The value is only stored here; the next preview or effect picks it up through
            // MenuSoundsPlayer.
            GameConfig.Instance.SfxVolumeRatio = value;
        }

        public void OnMusicValueChanged(float value)
        {
            GameConfig.Instance.MusicVolumeRatio = value;
            // The value is also applied to the playing music, so the change is heard right away.
            _menuSoundsManager.MenuSoundsPlayer.SetMusicVolume(value);
        }

        public void OnSpeechValueChanged(float value)
        {
            GameConfig.Instance.SpeechVolumeRatio = value;
        }

        public void OnHelpEnabledToggle(bool value)
        {
            GameConfig.Instance.HelpEnabled = value;
        }

        public override void OnQuitButtonClicked()
        {
            base.OnQuitButtonClicked();
            // The back sound plays on the persistent player, so it is not cut off when MainMenu
            // loads below.
            _menuSoundsManager.MenuSoundsPlayer.PlayBackSound();

            PlayerPrefs.SetFloat("MusicVolume", GameConfig.Instance.MusicVolumeRatio);
            PlayerPrefs.SetFloat("SfxVolume", GameConfig.Instance.SfxVolumeRatio);
            PlayerPrefs.SetFloat("SpeechVolume", GameConfig.Instance.SpeechVolumeRatio);
            // PlayerPrefs has no bool type, so help is saved as 1 or 0.
            PlayerPrefs.SetInt("HelpEnabled", GameConfig.Instance.HelpEnabled ? 1 : 0);

            SceneManager.LoadScene("MainMenu");
        }

        #region Private Functions
        void setValuesByGameConfig()
        {
            FXs.value = GameConfig.Instance.SfxVolumeRatio;
            Music.value = GameConfig.Instance.MusicVolumeRatio;
            Speech.value = GameConfig.Instance.SpeechVolumeRatio;
            HelpEnabled.isOn = GameConfig.Instance.HelpEnabled;
        }

        void setSelectionCallback(Component selectable)
        {
            selectable.GetComponent<OptionSelection>().OnSelectionCallback = OnOptionSelected;
        }

        //Repeat the selected audioClip of FX or Speech
        void handleAudioRepeat()
        {
            // For example, with TestFxDelay 2 the Fx preview plays about every two seconds while
            // Fx stays selected, each time at TestFxVolume scaled by the current effects ratio.
            if (_timeCount > 0)
            {
                _timeCount -= Time.deltaTime;
                if (_timeCount < 0)
                {
                    if (_optionSelected == OptionSelection.Names.Fx)
                    {
                        _menuSoundsManager.MenuSoundsPlayer.PlaySoundFxOneShot(TestFxClip, TestFxVolume);
                        // Rearming the countdown after each play is what makes the preview repeat.
                        _timeCount = TestFxDelay;
                    }
                    else if (_optionSelected == OptionSelection.Names.Speech)
                    {
                        _menuSoundsManager.MenuSoundsPlayer.PlaySoundSpeechOneShot(TestSpeechClip, TestSpeechVolume);
                        _timeCount = TestSpeechDelay;
                    }
                }
            }
        }
        #endregion
    }
}

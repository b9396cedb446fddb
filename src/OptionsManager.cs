/*
 * Runs the options menu. Start loads each saved setting into its toggle or slider, and writes a
 * default when the key is missing. The public methods, called from the UI, save each change to
 * PlayerPrefs under HasSound, Volume, HasTutorial or QualityLevel. The background music source
 * follows the sound toggle and the volume slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour
{
    [SerializeField]
    private Toggle soundToggle;
    [SerializeField]
    private Toggle tutorialToggle;
    [SerializeField]
    private Slider volumeSlider;
    [SerializeField]
    private AudioSource backgroundMusic;
    void Start()
    {
        if (!PlayerPrefs.HasKey("HasSound"))
        {
            // With no saved key, the toggle's state from the scene is what gets saved.
            EnableSound();
        }
        else
        {
            // A stored value other than 0 or 1 leaves the toggle and the music as they are.
            if (PlayerPrefs.GetInt("HasSound") == 0)
            {
                backgroundMusic.enabled = false;
                soundToggle.isOn = false;
                Debug.Log("SoundOff");
            }
            else if (PlayerPrefs.GetInt("HasSound") == 1)
            {
                backgroundMusic.enabled = true;
                soundToggle.isOn = true;
                Debug.Log("SoundOn");
            }
        }

        if (!PlayerPrefs.HasKey("Volume"))
        {
            // The default is saved and shown on the slider, but backgroundMusic.volume is only set
            // in the other branch.
            volumeSlider.value = 0.75f;
            PlayerPrefs.SetFloat("Volume", 0.75f);
        }
        else
        {
            volumeSlider.value = PlayerPrefs.GetFloat("Volume");
            SetSoundVolume();
        }
        

        if (!PlayerPrefs.HasKey("HasTutorial"))
        {
            // As with sound, a missing key saves the toggle's state from the scene.
            EnableTutorials();
        }
        else
        {
            if (PlayerPrefs.GetInt("HasTutorial") == 1)
            {
                tutorialToggle.isOn = true;

            }
            else if (PlayerPrefs.GetInt("HasTutorial") == 0)
            {
                tutorialToggle.isOn = false;
            }
        }
    }

    /// <summary>
    /// Reads the toggle rather than a parameter, so each call saves the toggle's current state.
    /// </summary>
    public void EnableSound()
    {
        if (soundToggle.isOn)
        {
            backgroundMusic.enabled = true;
            PlayerPrefs.SetInt("HasSound", 1);
            Debug.Log("SoundOn");
        }
        else
        {
            backgroundMusic.enabled = false;
            PlayerPrefs.SetInt("HasSound", 0);
            Debug.Log("SoundOff");
        }
    }
    
    /// <summary>
    /// Saves and applies the slider value directly, 0.75 being the default used when no value is
    /// stored.
    /// </summary>
    public void SetSoundVolume()
    {
        PlayerPrefs.SetFloat("Volume", volumeSlider.value);
        backgroundMusic.volume = volumeSlider.value;
        Debug.Log(volumeSlider.value);
    }
    public void EnableTutorials()
    {
        if (tutorialToggle.isOn)
        {
            PlayerPrefs.SetInt("HasTutorial", 1);
            Debug.Log("TutorialsOn");
        }
        else
        {
            PlayerPrefs.SetInt("HasTutorial", 0);
            Debug.Log("TutorialsOff");
        }
    }

    /// <summary>
    /// i is a quality level index. It is saved here, but Start does not read QualityLevel back.
    /// </summary>
    public void SetQuality(int i)
    {
        QualitySettings.SetQualityLevel(i);
        PlayerPrefs.SetInt("QualityLevel",i);
    }

}

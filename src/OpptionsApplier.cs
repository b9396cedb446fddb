/*
 * Applies saved sound settings when the scene starts. If HasSound is 0, every AudioSource found is
 * disabled. The background and wind volumes come from the saved Volume.
 */
using UnityEngine;
using UnityEngine.Audio;

public class OpptionsApplier : MonoBehaviour
{
    [SerializeField]
    private AudioSource[] audioSources;
    [SerializeField]
    private AudioSource backgroundSound;
    [SerializeField]
    private AudioSource WindSound;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces the serialized array with the active AudioSources found at this moment.
        audioSources = FindObjectsOfType<AudioSource>();
        
        // GetInt returns 0 for a missing key, so a missing HasSound also disables the sources.
        if (PlayerPrefs.GetInt("HasSound") == 0)
        {
            foreach (AudioSource s in audioSources)
            {
                s.enabled = false;
            }
        }
        backgroundSound.volume = PlayerPrefs.GetFloat("Volume");
        // The wind plays at 15 percent of the saved volume, e.g. Volume 0.8 gives 0.12.
        WindSound.volume = PlayerPrefs.GetFloat("Volume")*0.15f;
    }

  
}

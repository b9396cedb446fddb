/*
 * Plays a coal-delivery cutscene when an object named Train or Horse enters the trigger. Entry
 * disables game input, shows the wire, carts and cutscene camera, plays the cutscene animation on
 * each animator, and has every CoalContainer submit its coal as money. Update then starts one
 * endCutscene coroutine, which after cutsceneLenght seconds hides them again, returns the
 * animators to CartIdle and re-enables input. Leaving the trigger first does the same teardown at
 * once.
 */
using System.Collections;
using UnityEngine;

public class SubbmitCoals : MonoBehaviour
{
    [SerializeField]
    private GameObject mineCart1;
    [SerializeField]
    private GameObject mineCart2;
    [SerializeField]
    private GameObject cutsceneCamera;
    [SerializeField]
    private GameObject wire;
    [SerializeField]
    private Animator[] animators;
    [SerializeField]
    private float cutsceneLenght;
    [SerializeField]
    AudioSource audioS;

    private float _cutsceneEnd;
    bool cutsceneIsPlaying;
    /// <summary>
    /// The one endCutscene of the cutscene that plays, so a stale one cannot end a later cutscene.
    /// </summary>
    private Coroutine _endingCutscene;

    private void Update()
    {
        // A new timer starts only while no handle is stored. Re-entering while one runs does not
        // restart it, so the timer counts from the first entry.
        if (cutsceneIsPlaying && _endingCutscene == null)
        {
            _endingCutscene = StartCoroutine(endCutscene());
        }

    }


    private IEnumerator endCutscene()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 also pauses the countdown.
        yield return new WaitForSeconds(cutsceneLenght);
        // Only mineCart2 is hidden; mineCart1 stays active after the cutscene.
        wire.SetActive(false);
        mineCart2.SetActive(false);
        cutsceneCamera.SetActive(false);
        audioS.enabled = false;
        foreach (Animator animator in animators)
        {
            animator.Play("CartIdle");
        }
        cutsceneIsPlaying = false;
        GameManager.inputEnabled = true;
        // Clearing the handle lets the next entry start a fresh timer.
        _endingCutscene = null;
      
    }


    private void OnTriggerEnter(Collider other)
    {
        // Matches by the game object's name, not its tag.
        if (other.name == "Train" || other.name=="Horse") 
        {
            // Advances the tutorial from step 7 to 8 only when the player is exactly at step 7.
            if (TutorialsManager.TutorialsCompleted == 7)
            {
                FindObjectOfType<TutorialsManager>().UpdateTutorials(8);
            }
                GameManager.inputEnabled = false;
            wire.SetActive(true);
            mineCart1.SetActive(true);
            mineCart2.SetActive(true);
            cutsceneCamera.SetActive(true);
            audioS.enabled = true;
            foreach (Animator animator in animators)
            {
                animator.Play("SubmitingCoalCutscene");
            }

            // Coal becomes money at entry, so leaving before the cutscene ends still keeps the
            // payment.
            CoalContainer[] cointainers = FindObjectsOfType<CoalContainer>();
            foreach (CoalContainer container in cointainers)
            {
                container.SubmitTotalCoalInMoney();
            }
            cutsceneIsPlaying = true;
        }
    }

    /// <summary>
    /// Leaving early ends the cutscene at once, with the same steps as endCutscene, and stops its
    /// endCutscene.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Train" || other.name == "Horse")
        {
            if (_endingCutscene != null)
            {
                StopCoroutine(_endingCutscene);
                _endingCutscene = null;
            }
            wire.SetActive(false);
            mineCart2.SetActive(false);
            cutsceneCamera.SetActive(false);
            audioS.enabled = false;
            foreach (Animator animator in animators)
            {
                animator.Play("CartIdle");
            }
            cutsceneIsPlaying = false;
            // Input comes back here even if the timer never ran, so an early exit cannot leave the
            // game without input.
            GameManager.inputEnabled = true;

        }
    }
}

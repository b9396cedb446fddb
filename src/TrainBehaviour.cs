/*
 * Lets the mechanic drive the train. While the mechanic is inside the trigger, an E press handled
 * on a physics step toggles driving. Starting calls DrivingTrain(true) and shows the front or back
 * camera plus the R help; stopping undoes these. While driving and game input is enabled, Update
 * moves the train when Vertical is positive, and R flips the direction. At or past z -73.5,
 * movement stays blocked until the direction is reversed.
 */
using UnityEngine;

public class TrainBehaviour : MonoBehaviour
{
    private bool _drivingTrain;
    [SerializeField]
    private bool _revertMovement;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private GameObject frontCamera;
    [SerializeField]
    private GameObject backCamera;
    [SerializeField]
    private GameObject HelpPopUpForRMovement;
    [SerializeField]
    private AudioSource soundEffect;
    [SerializeField]
    private float speed;
    private MechanicBehaviour mechanic;
    /// <summary>
    /// E is read in Update while time runs, as physics steps do, and handled at the next physics
    /// step, once, however many steps a frame has.
    /// </summary>
    private bool _ePressed;

    /// <summary>
    /// Starts true and changes only at the z -73.5 check.
    /// </summary>
    private bool _enabledMovement = true;


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && Time.timeScale > 0)
        {
            _ePressed = true;
        }
        if (_drivingTrain)
        {
            // GameManager.inputEnabled is false during the coal cutscene, so the train neither
            // moves nor takes R then.
            if (GameManager.inputEnabled)
            {
                if (_enabledMovement)
                {
                    MoveTrain();
                }
                // R only flips the direction flag. The cameras switch on the next frame the train
                // moves.
                if (Input.GetKeyDown(KeyCode.R))
                {
                    Debug.Log("Natisna R");
                    if (!_revertMovement)
                    {
                        _revertMovement = true;

                    }
                    else
                    {
                        _revertMovement = false;
                    }
                }

            }

        }
        else
        {
            // Runs only while not driving. With the mechanic cached and E pressed this frame, it
            // repeats the stop steps, which run before the physics step where OnTriggerStay acts
            // on the same press.
            if (mechanic && Input.GetKeyDown(KeyCode.E))
            {
                FindObjectOfType<UiManager>().HidePopUpText();
                soundEffect.enabled = false;
                frontCamera.SetActive(false);
                backCamera.SetActive(false);
                _drivingTrain = false;
                mechanic.DrivingTrain(false);
                HelpPopUpForRMovement.SetActive(false);
                
            }

        }
        // Runs every frame, driving or not. At or past z -73.5, movement is blocked while not
        // reversed and allowed when reversed. Above that point, _enabledMovement keeps the last
        // value set here.
        if (transform.position.z <= -73.5)
        {
            switch (_revertMovement)
            {
                case false:
                    _enabledMovement = false;
                    break;
                case true:
                    _enabledMovement = true;
                    break;
            }
        }

    }

    private void MoveTrain()
    {
        
        // Only positive input moves the train. Negative input matches neither branch and keeps the
        // last sound and animation state, so direction comes from R, not from the axis sign.
        float direction = Input.GetAxis("Vertical");
        if (direction > 0)
        {
            soundEffect.enabled = true;
            animator.Play("Start");
            
            if (!_revertMovement)
            {
                backCamera.SetActive(false);
                frontCamera.SetActive(true);
                // Translate moves in the train's own space by default, at speed units per second.
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
            else
            {
                frontCamera.SetActive(false);
                backCamera.SetActive(true);
                transform.Translate(Vector3.back * speed * Time.deltaTime);
            }
        }
        else if (direction == 0)
        {
            soundEffect.enabled = false;
            animator.Play("Stop");
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Mechanic")
        {
            // Cached on every stay and cleared on exit, so Update uses it only while the mechanic
            // is inside.
            mechanic = other.GetComponentInChildren<MechanicBehaviour>();

            if (mechanic)
            {
                if (_drivingTrain)
                {
                    // The prompt text follows the current driving state, so it shows stop while
                    // driving and use otherwise.
                    FindObjectOfType<UiManager>().ShowPopUpText("за да прекратиш");
                }
                else
                {
                    FindObjectOfType<UiManager>().ShowPopUpText("за да използваш");
                }
                if (_ePressed)
                {
                    _ePressed = false;
                    if (!_drivingTrain)
                    {
                        _drivingTrain = true;
                        mechanic.DrivingTrain(true);

                        // Starting shows the camera for the current direction; MoveTrain switches
                        // it later if R changes it.
                        if (!_revertMovement)
                        {
                            frontCamera.SetActive(true);
                        }
                        else
                        {
                            backCamera.SetActive(true);
                        }

                        HelpPopUpForRMovement.SetActive(true);
                        // Advances the tutorial from step 6 to 7 only when the player is exactly
                        // at step 6.
                        if (TutorialsManager.TutorialsCompleted == 6)
                        {
                            FindObjectOfType<TutorialsManager>().UpdateTutorials(7);
                        }

                    }
                    else
                    {
                        // Stopping hides both cameras whichever was shown and gives control back
                        // to the mechanic.
                        FindObjectOfType<UiManager>().HidePopUpText();
                        soundEffect.enabled = false;
                        frontCamera.SetActive(false);
                        backCamera.SetActive(false);
                        _drivingTrain = false;
                        mechanic.DrivingTrain(false);
                        HelpPopUpForRMovement.SetActive(false);
                    }




                }
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Mechanic")
        {
            // A press made before the mechanic came in is not carried into the trigger.
            _ePressed = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Mechanic")
        {
            mechanic = null;
            FindObjectOfType<UiManager>().HidePopUpText();
            Debug.Log("Exit");
        }
    }
}

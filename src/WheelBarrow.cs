/*
 * Lets the worker pick up, carry and set down a wheelbarrow, load it with dug coal and empty it at
 * the coal container. E presses are latched in Update and consumed in OnTriggerStay, which parents
 * the barrow to the worker or releases it. AddCoalToContainer is called for each dug coal and
 * lights one more coal model in the barrow. Entering the container trigger with a full barrow
 * hands the count over and clears it. Tutorial steps 3, 4 and 5 advance here when their actions
 * happen.
 */
using UnityEngine;

public class WheelBarrow : MonoBehaviour
{
    [SerializeField] private GameObject[] coalsInWheelBarrow;
    /// <summary>
    /// Coals loaded so far, from 0 up to filledCount.
    /// </summary>
    [SerializeField] private int diggedCoalsCount;
    [SerializeField] private int filledCount;

    [SerializeField] private Animator animator;

    /// <summary>
    /// E is read in Update while time runs, as physics steps do, and handled at the next physics
    /// step, once, however many steps a frame has.
    /// </summary>
    private bool _ePressed;

    void Start()
    {
        foreach (GameObject item in coalsInWheelBarrow)
        {
            item.SetActive(false);
        }

        // Capacity equals the number of coal models, replacing any value set in the Inspector.
        filledCount = coalsInWheelBarrow.Length;

        if (animator)
        {
            animator.enabled = false;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && Time.timeScale > 0)
        {
            _ePressed = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker")
        {
            // Having a parent is the only sign of being carried; no parent means the barrow is on
            // the ground.
            if (!gameObject.transform.parent)
            {
                FindObjectOfType<UiManager>().ShowPopUpText("за да вземеш количката");
            }
            else
            {
                FindObjectOfType<UiManager>().ShowPopUpText("за да оставиш количката");
            }
            if (_ePressed)
            {
                _ePressed = false;
                if (!gameObject.transform.parent)
                {
                    gameObject.transform.parent = other.transform;
                    FindObjectOfType<PlayerMove>().BarrowInteracting(true);
                    animator.enabled = true;

                    if (TutorialsManager.TutorialsCompleted == 3)
                    {
                        FindObjectOfType<TutorialsManager>().UpdateTutorials(4);
                    }
                }
                else
                {
                    gameObject.transform.parent = null;
                    FindObjectOfType<PlayerMove>().BarrowInteracting(false);
                    animator.enabled = false;
                }
            }
        }
        // This part runs for any collider staying in the trigger, not only the worker, and sets
        // Moving from the vertical axis.
        float moveWheelBarrow = Input.GetAxis("Vertical");

        if (moveWheelBarrow != 0)
        {
            animator.SetBool("Moving", true);
        }
        else
        {
            animator.SetBool("Moving", false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker")
        {
            FindObjectOfType<UiManager>().HidePopUpText();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Worker")
        {
            // A press made before the worker came in is not carried into the trigger.
            _ePressed = false;
        }
        if (other.tag == "CoalContainer")
        {
            // Only a full barrow can be emptied. With 3 coal models, arriving with 2 coals shows
            // the alert instead.
            if (diggedCoalsCount == filledCount)
            {
                animator.Play("Coals_izsipvane");
                FindObjectOfType<CoalContainer>().UpdateCoalCount(diggedCoalsCount);
                diggedCoalsCount = 0;
                foreach (GameObject item in coalsInWheelBarrow)
                {
                    item.SetActive(false);
                }
                if (TutorialsManager.TutorialsCompleted == 5)
                {
                    FindObjectOfType<TutorialsManager>().UpdateTutorials(6);
                }
            }
            else if (diggedCoalsCount < filledCount)
            {
                FindObjectOfType<UiManager>().ShowAlert("Не сте събрал достатъчно въглища, за да изсипете количката!");
            }

        }
    }

    public void AddCoalToContainer(GameObject diggedCoal)
    {
        if (diggedCoalsCount < filledCount)
        {
            Destroy(diggedCoal);
            diggedCoalsCount++;

            // Every model up to the count is activated again: after the third coal, indices 0, 1
            // and 2 are shown.
            for (int i = 0; i <= diggedCoalsCount - 1; i++)
            {
                coalsInWheelBarrow[i].SetActive(true);
            }
        }
        else
        {
            // Tutorial step 5 unlocks when a coal is loaded into a full barrow.
            if (TutorialsManager.TutorialsCompleted == 4)
            {
                FindObjectOfType<TutorialsManager>().UpdateTutorials(5);
            }
            FindObjectOfType<UiManager>().ShowAlert("Твоята количка е пълна!");
        }
    }
}

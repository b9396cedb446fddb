using UnityEngine;

public class PickUpItem : MonoBehaviour
{
    [SerializeField]
    private itemType itemType;

    /// <summary>
    /// E is read in Update while time runs, as physics steps do, and handled at the next physics
    /// step, once, however many steps a frame has.
    /// </summary>
    private bool _ePressed;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && Time.timeScale > 0)
        {
            _ePressed = true;
        }
    }

    /// <summary>
    /// Runs every physics step while a Worker is inside, so the prompt is shown again and the E
    /// pressed since the last step is handled here.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker")
        {
            // Any item type other than Pickaxe is labelled as a shovel.
            string text = itemType==itemType.Pickaxe?"Кирка":"Лопата";
            FindObjectOfType<UiManager>().ShowPopUpText("за да вземеш " + text);
            if (_ePressed)
            {
                _ePressed = false;
                // Takes the first WorkerBehaviour found in the scene, not necessarily the
                // colliding one.
                WorkerBehaviour worker = FindObjectOfType<WorkerBehaviour>();
                if (worker)
                {
                    worker.PickUpItem(itemType);
                    //tutorial
                    if (TutorialsManager.TutorialsCompleted == 0 && itemType==itemType.Pickaxe)
                    {
                        FindObjectOfType<TutorialsManager>().UpdateTutorials(1);
                    }
                    if (TutorialsManager.TutorialsCompleted == 2 && itemType == itemType.Shovel)
                    {
                        FindObjectOfType<TutorialsManager>().UpdateTutorials(3);
                    }

                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Worker")
        {
            // A press made before the worker came in is not carried into the trigger.
            _ePressed = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker")
        {
            FindObjectOfType<UiManager>().HidePopUpText();
        }
    }
}

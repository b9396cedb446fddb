using UnityEngine;

public class SceneTransaction : MonoBehaviour
{
    [SerializeField]
    private string sceneToLoad;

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
    /// Only a Mechanic-tagged collider with a MechanicBehaviour in its children can load
    /// sceneToLoad with E.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Mechanic")
        {
            MechanicBehaviour player = other.GetComponentInChildren<MechanicBehaviour>();

            if (player)
            {
                FindObjectOfType<UiManager>().ShowPopUpText("за да използваш лифта");
                if (_ePressed)
                {
                    _ePressed = false;
    
                    // Loads by name, so sceneToLoad must be a scene included in the build.
                    Application.LoadLevel(sceneToLoad);

                 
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
                FindObjectOfType<UiManager>().HidePopUpText();
        }
    }
}

using UnityEngine;

public class ObjectInforamtion : MonoBehaviour
{
    /// <summary>
    /// 'new' hides the inherited Object.name, so this field is separate from the GameObject's name.
    /// </summary>
    public new string name;
    [TextArea]
    public string information;
    public Sprite sprite;

    /// <summary>
    /// I is read in Update while time runs, as physics steps do, and handled at the next physics
    /// step, once, however many steps a frame has.
    /// </summary>
    private bool _iPressed;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.I) && Time.timeScale > 0)
        {
            _iPressed = true;
        }
    }

    /// <summary>
    /// Any of the three player tags gets the information prompt, and I opens this object's
    /// information.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().ShowInformationPopUp(true);
            if (_iPressed)
            {
                _iPressed = false;
                FindObjectOfType<UiManager>().ShowInformation(name, information, sprite);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            // A press made before the player came in is not carried into the trigger.
            _iPressed = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().ShowInformationPopUp(false);
        }
    }
}

using UnityEngine;

public class RingBehaviour : MonoBehaviour
{
    [SerializeField]
    private AudioClip ringSound;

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
    /// Any of the three player tags can ring. PlayClipAtPoint uses a temporary source, so the bell
    /// plays independently of this object.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().ShowPopUpText("за да биеш звънеца");
            if (_ePressed)
            {
                _ePressed = false;
                AudioSource.PlayClipAtPoint(ringSound, transform.position);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            // A press made before the player came in is not carried into the trigger.
            _ePressed = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().HidePopUpText();
        }
    }
}

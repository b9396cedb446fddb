using UnityEngine;

public class RingBehaviour : MonoBehaviour
{
    [SerializeField]
    private AudioClip ringSound;

    /// <summary>
    /// Any of the three player tags can ring. PlayClipAtPoint uses a temporary source, so the bell
    /// plays independently of this object.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().ShowPopUpText("за да биеш звънеца");
            if (Input.GetKeyDown(KeyCode.E))
            {
                AudioSource.PlayClipAtPoint(ringSound, transform.position);
            }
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

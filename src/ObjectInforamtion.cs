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
    /// Any of the three player tags gets the information prompt, and I opens this object's
    /// information.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().ShowInformationPopUp(true);
            if (Input.GetKeyDown(KeyCode.I))
            {
                FindObjectOfType<UiManager>().ShowInformation(name, information, sprite);
            }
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

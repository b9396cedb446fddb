/*
 * Opens this trigger's tutorial text and image when a Worker, Mechanic or GasCheck enters. It
 * closes tutorials when one leaves.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    [TextArea]
    [SerializeField]
    private string text;
    [SerializeField]
    private Sprite img;
    
    private void Update()
    {
        // Keys 1, 2 and 3 also switch players in PlayerManager. Every TutorialTrigger instance
        // runs this check, so the tutorial closes on a switch.
        if (Input.GetKeyDown(KeyCode.Alpha1)||Input.GetKeyDown(KeyCode.Alpha2)|| Input.GetKeyDown(KeyCode.Alpha3))
        {
            FindObjectOfType<UiManager>().CloseTutorials();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().OpenTutorial(text,img);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker" || other.tag == "Mechanic" || other.tag == "GasCheck")
        {
            FindObjectOfType<UiManager>().CloseTutorials();
        }
    }
}

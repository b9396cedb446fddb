using UnityEngine;

public class PickUpItem : MonoBehaviour
{
    [SerializeField]
    private itemType itemType;

    /// <summary>
    /// Runs every physics step while a Worker is inside, so the prompt is shown again and E is
    /// polled here.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Worker")
        {
            // Any item type other than Pickaxe is labelled as a shovel.
            string text = itemType==itemType.Pickaxe?"Кирка":"Лопата";
            FindObjectOfType<UiManager>().ShowPopUpText("за да вземеш " + text);
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Takes the first WorkerBehaviour found in the scene, not necessarily the
                // colliding one.
                WorkerBehaviour sayo = FindObjectOfType<WorkerBehaviour>();
                if (sayo)
                {
                    sayo.PickUpItem(itemType);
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

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker")
        {
            FindObjectOfType<UiManager>().HidePopUpText();
        }
    }
}

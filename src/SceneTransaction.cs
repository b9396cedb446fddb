using UnityEngine;

public class SceneTransaction : MonoBehaviour
{
    [SerializeField]
    private string sceneToLoad;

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
                if (Input.GetKeyDown(KeyCode.E))
                {
    
                    // Loads by name, so sceneToLoad must be a scene included in the build.
                    Application.LoadLevel(sceneToLoad);

                 
                }
            }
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

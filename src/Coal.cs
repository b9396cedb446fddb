using UnityEngine;

public class Coal : MonoBehaviour
{
    public bool readyToDig;

    /// <summary>
    /// Breaks the seam so that the shovel can dig it; the tutorial moves from 1 to 2.
    /// </summary>
    public void DestroingCoal()
    {
        readyToDig = true;
        if (TutorialsManager.TutorialsCompleted == 1)
        {
            FindObjectOfType<TutorialsManager>().UpdateTutorials(2);
        }
    }
}

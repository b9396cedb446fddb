/*
 * Tracks tutorial progress in a static counter that other scripts read and advance.
 */
using UnityEngine;

public class TutorialsManager : MonoBehaviour
{
    public static int TutorialsCompleted = 0;

    [SerializeField]
    private GameObject[] tutorials;

    public void UpdateTutorials(int id)
    {
        TutorialsCompleted = id;
        // id must be at least 1 and below tutorials.Length. For example, 3 hides element 2, closes
        // the UI tutorial and shows element 3.
        tutorials[TutorialsCompleted - 1].SetActive(false);
        FindObjectOfType<UiManager>().CloseTutorials();
        tutorials[TutorialsCompleted].SetActive(true);
    }

}

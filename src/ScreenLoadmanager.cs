/*
 * Starts loading the Intro scene asynchronously at Start, then yields once per frame until the
 * load reports done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenLoadmanager : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadSceneAsync());
    }

    private IEnumerator LoadSceneAsync()
    {
       
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Intro");

      
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}

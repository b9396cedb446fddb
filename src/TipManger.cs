using UnityEngine;
using UnityEngine.UI;

public class TipManger : MonoBehaviour
{
    [TextArea]
    [SerializeField]
    private string[] tips;
    [SerializeField]
    private Text tipText;

    private void Awake()
    {
        // Integer Random.Range excludes the maximum, so index stays in 0..Length-1. tips must not
        // be empty.
        int index = Random.Range(0, tips.Length);
        tipText.text = tips[index];
    }
}

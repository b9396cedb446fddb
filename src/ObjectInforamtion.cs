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
}

/*
 * Holds one shared static flag, inputEnabled, which starts true.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool inputEnabled = true;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the money and the bought items across scene loads.
/// </summary>
public class Coals_Controller : MonoBehaviour
{
    public static int monies = MoneyHandler.money;
    public static List<int> boughtItems = new List<int>();

    private void OnDestroy()
    {
        monies = MoneyHandler.money;
    }
}

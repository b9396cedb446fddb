/*
 * Keeps one static money total shared by every caller. UpdateMoney subtracts a price and AddMoney
 * adds a sum, and each returns the new total.
 */
using System.Collections;
using UnityEngine;

public class MoneyHandler : MonoBehaviour
{
    public static int money = 1600;
    void Start()
    {
        StartCoroutine(RecieveMoney());
    }
    public static int UpdateMoney(int price)
    {
        return money -= price;
    }

    public static int AddMoney(int sum)
    {
        return money += sum;
    }

    private IEnumerator RecieveMoney()
    {
        // After the first frame's end, the total is overwritten with Coals_Controller.monies,
        // replacing the 1600 default.
        yield return new WaitForEndOfFrame();
        money = Coals_Controller.monies;
    }
}

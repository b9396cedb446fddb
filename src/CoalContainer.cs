using UnityEngine;

public class CoalContainer : MonoBehaviour
{
    [SerializeField]
    private int pricePerCoal;

    public int coalsCount;

    public void UpdateCoalCount(int coals)
    {
        coalsCount += coals;
    }

    /// <summary>
    /// Pays every coal held at pricePerCoal and empties the container.
    /// </summary>
    public void SubmitTotalCoalInMoney()
    {
        FindObjectOfType<UiManager>().UpdateMoneyText(MoneyHandler.AddMoney(coalsCount * pricePerCoal));
        coalsCount = 0;
    }
}

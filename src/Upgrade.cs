/*
 * Buys an upgrade if the player has enough money: it swaps the base model for the upgraded one,
 * spends the price, shows the new balance and records the purchase.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour
{
	[SerializeField] private GameObject baseStateOfObject;
	[SerializeField] private GameObject upgradeStateOfObject;
	[SerializeField] private int index;


    public void UpgradeMethod(int price)
    {
		// Equal funds are enough, so a price of 50 with 50 money buys. The index is one-based,
		// hence index - 1 for the panel.
		if(price <= MoneyHandler.money)
        {		
			baseStateOfObject.SetActive(false);
			upgradeStateOfObject.SetActive(true);
			FindObjectOfType<UiManager>().UpdateMoneyText(MoneyHandler.UpdateMoney(price));
			FindObjectOfType<UiManager>().UpdateUpgradePanel(index - 1);
			Coals_Controller.boughtItems.Add(index);
		}
		else
        {
        }
    }
}

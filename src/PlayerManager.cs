/*
 * Keeps one player in the players array selected and active. Keys 1 to 3 deselect and hide the
 * current player, then show and select the chosen one. This happens only while game input is
 * enabled and there are at least two players.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public PlayerMove[] players;
    private int _currentlyActivePLayer;

    private void Start()
    {
        // The index starts at 0, so the first player is selected at start.
        players[_currentlyActivePLayer].selected = true;
    }
    private void Update()
    {
        if (players.Length > 1 && GameManager.inputEnabled)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                ChangePlayer(0);

            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {

                ChangePlayer(1);

            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {

                ChangePlayer(2);
            }
        }
    }

    private void ChangePlayer(int index)
    {

        // The old player is deselected before the new one is selected, so only one PlayerMove has
        // selected set at a time.
        players[_currentlyActivePLayer].selected = false;
        players[_currentlyActivePLayer].gameObject.SetActive(false);
        players[index].gameObject.SetActive(true);
        players[index].selected = true;
        _currentlyActivePLayer = index;

        // Clears any interaction prompt left from the player just hidden.
        FindObjectOfType<UiManager>().HidePopUpText();
    }
}

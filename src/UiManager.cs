/*
 * Drives the in-game interface: pop-up prompts, timed alerts, the help, upgrade, pause,
 * information and tutorial panels, the dynamite countdown and the money label. Update polls H, U
 * and Escape each frame. Opening any of those three panels hides the others and pauses through
 * PauseGame, which also frees the cursor and turns on depth of field in every camera profile.
 * Other scripts call the public Show, Hide and Update methods to put text on screen. Timers run as
 * coroutines on WaitForSeconds, which uses scaled time, so they stand still while Time.timeScale
 * is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class UiManager : MonoBehaviour
{

    [Header("Pop_Up_Text")]
    [SerializeField] private Text _infoText;
    [SerializeField] private GameObject PopUpText;
    [SerializeField] private GameObject PopUpInfo;

    [Header("Help_Menu")]
    [SerializeField] private GameObject HelpText;

    [Header("Information_Menu")]
    [SerializeField] private GameObject InformationText;
    [SerializeField] private Text informationName;
    [SerializeField] private Text information;
    [SerializeField] private Image infotmationImage;

    [Header("Tutorial_Menu")]
    [SerializeField] private GameObject Tutorials;
    [SerializeField] private Image TutorialsImg;
    [SerializeField] private Text TutorialsText;

    [Header("Gas_Check-Alert")]
    [SerializeField] private GameObject GasCheckAlert;
    [SerializeField] private Text GasCheckAlertText;
    [SerializeField] private Text GasCheckAlertButton;

    [Header("Alert")]
    [SerializeField] private Text AlertText;

    [Header("Pause_Menu")]
    [SerializeField] private GameObject PauseCanvas;

    [Header("Dynamite_Warrnings")]
    [SerializeField] private GameObject DynamiteWarrrning;
    [SerializeField] private GameObject DynamiteWarrrningTextObj;
    [SerializeField] private Text DynamiteCountDownText;

    /// <summary>
    /// PauseGame switches depth of field on in each profile here while paused and off again on
    /// resume.
    /// </summary>
    [SerializeField] private PostProcessingProfile[] MainCameraPPOs;

    [Header("Upgrade_Menu")]
    [SerializeField] private GameObject upgradePanel;
    [SerializeField] private GameObject[] items;


    [Header("Money_Info")]
    [SerializeField] private Text moneyText;


    /// <summary>
    /// Looked up by name every frame; only whether the object exists matters.
    /// </summary>
    private GameObject gasCheck;
    /// <summary>
    /// Remembers that a tutorial was open, so HideInformation can bring it back after
    /// ShowInformation hid it.
    /// </summary>
    private bool tutWasActive = false;
    /// <summary>
    /// Seconds before the gas check alert appears; AlertTrigger waits this long once.
    /// </summary>
    private float timeBetweenAlerts = 60.0f;
    /// <summary>
    /// Current digit of the dynamite countdown, reset to 5 by each warning.
    /// </summary>
    private int dynamiteCountdown = 5;
    /// <summary>
    /// These handles let a repeated call stop the running timer before it starts a new one.
    /// </summary>
    private Coroutine removeAlert;
    private Coroutine warrningCountDown;
    private Coroutine hideDynamiteWarrning;



    /// <summary>
    /// Hides the prompt and both alerts, starts the single gas check timer and shows the money held
    /// at load.
    /// </summary>
    void Start()
    {
        PopUpText.SetActive(false);
        GasCheckAlert.SetActive(false);
        AlertText.gameObject.SetActive(false);
        StartCoroutine(AlertTrigger());
        UpdateMoneyText(MoneyHandler.money);
        // Bought items are hidden from the upgrade panel only after the first frame ends.
        StartCoroutine(UpdateInventory());
    }


    void Update()
    {
        // Runs every frame, so the gas alert text switches as soon as the GasCheck object appears
        // or disappears.
        GasCheckAlertController();

        if (Input.GetKeyDown(KeyCode.H))
        {
            // A second H press closes help and resumes. The first press pauses and closes the
            // upgrade, pause, tutorial and information panels.
            if (HelpText.active)
            {
                PauseGame(false);
                HelpText.SetActive(false);
            }
            else
            {
                PauseGame(true);
                HelpText.SetActive(true);
                upgradePanel.SetActive(false);
                PauseCanvas.SetActive(false);
                Tutorials.SetActive(false);
                InformationText.SetActive(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            if (upgradePanel.active)
            {
                // CloseUpgrade resumes time as well as hiding the panel.
                CloseUpgrade();
            }
            else
            {
                PauseGame(true);
                upgradePanel.SetActive(true);
                HelpText.SetActive(false);
                PauseCanvas.SetActive(false);
                Tutorials.SetActive(false);
                InformationText.SetActive(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the pause menu over any other panel and hides them all. A second press
            // resumes but does not reopen them.
            if (PauseCanvas.active == false)
            {
                PauseCanvas.SetActive(true);
                PauseGame(true);
                upgradePanel.SetActive(false);
                HelpText.SetActive(false);
                Tutorials.SetActive(false);
                InformationText.SetActive(false);
            }
            else
            {
                PauseCanvas.SetActive(false);
                PauseGame(false);
            }
        }
    }

    private void PauseGame(bool isPaused)
    {
        if (isPaused)
        {
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            // The prompt is faded through its CanvasGroup rather than deactivated, so it needs
            // that component and returns at full alpha on resume.
            PopUpText.GetComponent<CanvasGroup>().alpha = 0.0f;
            foreach (PostProcessingProfile item in MainCameraPPOs)
            {
                item.depthOfField.enabled = true;
            }
        }
        else
        {
            Time.timeScale = 1;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            PopUpText.GetComponent<CanvasGroup>().alpha = 1.0f;
            foreach (PostProcessingProfile item in MainCameraPPOs)
            {
                item.depthOfField.enabled = false;
            }
        }
    }

    /// <summary>
    /// Only the wording changes here. Whether the alert shows at all is decided by AlertTrigger.
    /// </summary>
    private void GasCheckAlertController()
    {
        gasCheck = GameObject.Find("GasCheck");
        if (gasCheck)
        {
            GasCheckAlertText.text = "за да направите рутинната си проверка за вреден газ!";
            GasCheckAlertButton.text = "Е";
        }
        else
        {
            GasCheckAlertText.text = "за да сменитe ролята си на Газомерач и се уверете, че сте направили рутинната си проверка за вреден газ!";
            GasCheckAlertButton.text = "3";
        }
    }

    /// <summary>
    /// Shows the gas check alert once, 60 seconds of unpaused time after Start. It does not repeat.
    /// </summary>
    public IEnumerator AlertTrigger()
    {
        GasCheckAlert.SetActive(false);
        yield return new WaitForSeconds(timeBetweenAlerts);
        GasCheckAlert.SetActive(true);
    }

    public void ShowPopUpText(string text)
    {
        PopUpText.SetActive(true);
        // WheelBarrow calls this every physics step while a worker stays in its trigger, so the
        // text is rewritten often.
        _infoText.text = text;
    }

    public void HidePopUpText()
    {
        PopUpText.SetActive(false);
    }


    public void ShowAlert(string text)
    {
        AlertText.gameObject.SetActive(true);
        AlertText.text = text;
        // A new alert stops the earlier alert's timer, so each alert shows its own 5 seconds.
        if (removeAlert != null)
        {
            StopCoroutine(removeAlert);
        }
        removeAlert = StartCoroutine(RemoveAlert());
    }

    public void CloseHelpPanel()
    {
        PauseGame(false);
        HelpText.SetActive(false);
    }

    /// <summary>
    /// Five seconds of scaled time, so a pause keeps the alert on screen longer.
    /// </summary>
    private IEnumerator RemoveAlert()
    {
        yield return new WaitForSeconds(5);
        AlertText.gameObject.SetActive(false);
    }

    public void ShowInformationPopUp(bool isActive)
    {
        if (isActive)
        {
            PopUpInfo.SetActive(true);
        }
        else
        {
            PopUpInfo.SetActive(false);
        }
    }

    public void ShowInformation(string name, string text, Sprite img)
    {
        InformationText.SetActive(true);
        informationName.text = name;
        information.text = text;
        infotmationImage.sprite = img;
        // Hides the tutorial without clearing tutWasActive, so HideInformation can restore it.
        PauseGame(true);
        Tutorials.SetActive(false);
    }

    public void HideInformation()
    {
        PauseGame(false);
        InformationText.SetActive(false);
        if (tutWasActive)
        {
            Tutorials.SetActive(true);
        }
    }

    public void OpenTutorial(string text, Sprite img)
    {
        Tutorials.SetActive(true);
        TutorialsText.text = text;
        TutorialsImg.sprite = img;
        tutWasActive = true;
    }

    public void CloseTutorials()
    {
        Tutorials.SetActive(false);
        tutWasActive = false;
    }
    public void closePauseMenu()
    {
        PauseCanvas.SetActive(false);
        PauseGame(false);
    }

    public void LoadLevel()
    {
        Application.LoadLevel("MainMenu");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Restarting sets the counter back to 5 and stops the coroutines of an earlier call.
    /// </summary>
    public void DynamiteWarrning()
    {
        DynamiteCountDownText.text = "5";
        dynamiteCountdown = 5;
        DynamiteWarrrning.SetActive(true);
        DynamiteWarrrningTextObj.SetActive(true);
        if (warrningCountDown != null)
        {
            StopCoroutine(warrningCountDown);
            // Both handles are assigned together, so a non-null countdown means the hide timer
            // exists too.
            StopCoroutine(hideDynamiteWarrning);
        }
        warrningCountDown = StartCoroutine(WarrningCountDown());
        hideDynamiteWarrning = StartCoroutine(HideDynamiteWarrning());

    }

    /// <summary>
    /// The text counts down 5, 4, 3, 2, 1 over four seconds.
    /// </summary>
    private IEnumerator WarrningCountDown()
    {
        while (dynamiteCountdown > 1)
        {
            yield return new WaitForSeconds(1);
            dynamiteCountdown -= 1;
            DynamiteCountDownText.text = dynamiteCountdown.ToString();
        }
    }

    /// <summary>
    /// The text goes after 2 seconds and the whole warning 3 seconds later. The countdown reaches 1
    /// at second 4, just before the warning hides at second 5.
    /// </summary>
    private IEnumerator HideDynamiteWarrning()
    {
        yield return new WaitForSeconds(2);
        DynamiteWarrrningTextObj.SetActive(false);
        yield return new WaitForSeconds(3);
        DynamiteWarrrning.SetActive(false);
    }

    public void CloseUpgrade()
    {
        PauseGame(false);
        upgradePanel.SetActive(false);
    }

    public void UpdateMoneyText(int money)
    {
        moneyText.text = "Пари: " + money + "лв.";
    }

    /// <summary>
    /// Takes a zero-based index; Upgrade passes its own index minus one.
    /// </summary>
    public void UpdateUpgradePanel(int index)
    {
        items[index].SetActive(false);
    }

    /// <summary>
    /// Coals_Controller.boughtItems holds one-based indices, as Upgrade adds them, so entry 3 hides
    /// items[2].
    /// </summary>
    private IEnumerator UpdateInventory()
    {
        yield return new WaitForEndOfFrame();
        foreach (int item in Coals_Controller.boughtItems)
        {
            items[item - 1].SetActive(false);
        }
    }
}

/*
 * Drives whole scenes through the inherited Play helpers: Start loads a scene, Do feeds scripted
 * steps such as keys, clicks, moves, waits and control settings, and Find and Get look up objects
 * and their components by name. The text returned by Start and Do is searched for lines such as
 * "-- Scene" for a load, "Name: text" for a shown text, and "+ Name" or "- Name" for an object
 * appearing or going away. Some state, such as PlayerPrefs and GameManager.inputEnabled, is set
 * directly to reach a case without playing up to it, so later steps in a test depend on earlier
 * ones.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Roles, menus, alerts, tutorials, information, the bell, the lift, options and loading.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// The game counts as paused only when all three marks hold together: time stopped, the cursor
    /// unlocked and depth of field on in the first profile.
    /// </summary>
    private static bool Paused()
    {
        return Time.timeScale == 0 && Cursor.lockState == CursorLockMode.None && Scenes.profiles[0].depthOfField.enabled;
    }

    [Fact]
    public void SwitchingRoleLeavesOnePlayerActiveButNotDuringTheCutscene()
    {
        Start();
        // Entering the tutorial zone first makes the Tutorials panel visible, so the next
        // assertion can see the mechanic switch hide it along with the worker and the gas checker.
        Do("go TutorialZone", "key Alpha2");
        Assert.False(Find("Worker").activeSelf || Find("GasCheck").activeSelf || Find("Tutorials").activeSelf);
        Assert.True(Get<Camera>("MechanicCamera").enabled && Get<AudioListener>("MechanicCamera").enabled);
        Do("go Bell", "key Alpha3");
        Assert.True(Find("GasCheck").activeSelf);
        Assert.False(Find("PopUpText").activeSelf);
        // With input off, as during the cutscene, Alpha1 must leave the gas-check role in place.
        GameManager.inputEnabled = false;
        Do("key Alpha1");
        Assert.True(Find("GasCheck").activeSelf);
        Assert.False(Find("Worker").activeSelf);
    }

    [Fact]
    public void HelpUpgradeAndPauseMenusPauseTheGameOneAtATime()
    {
        Start();
        // Help and upgrade close each other, and Escape closes either one before the pause menu
        // opens, so only one of them is up at a time.
        Do("key H");
        Assert.True(Paused() && Find("HelpText").activeSelf);
        Do("key U");
        Assert.False(Find("HelpText").activeSelf);
        Do("key H");
        Assert.False(Find("UpgradePanel").activeSelf);
        Do("key Escape");
        Assert.False(Find("HelpText").activeSelf);
        Assert.True(Paused() && Find("PauseCanvas").activeSelf);
        Do("key Escape");
        Assert.False(Find("PauseCanvas").activeSelf || Paused());
        Do("key U", "click UI CloseUpgrade");
        Assert.False(Find("UpgradePanel").activeSelf || Paused());
        Do("key Escape", "click UI closePauseMenu", "key H", "click UI CloseHelpPanel");
        Assert.False(Find("PauseCanvas").activeSelf || Find("HelpText").activeSelf || Paused());
        // LoadLevel leaves for the main menu, so Start brings the game scene back before QuitGame
        // is clicked there.
        Assert.Contains("-- MainMenu", Do("click UI LoadLevel"));
        Start();
        Do("click UI QuitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AlertsHideOnTimeAndTheGasCheckAlertFollowsTheRole()
    {
        Start();
        // The countdown starts at 5 and ticks once a second: 4 after one second, the warning text
        // hidden after two, 1 after four, and the whole warning gone after five.
        Do("click UI DynamiteWarrning");
        Assert.Equal("5", Get<Text>("DynamiteCountDown").text);
        Assert.Contains("DynamiteCountDown: 4", Do("wait 1"));
        Assert.Contains("- DynamiteWarrningText", Do("wait 1"));
        Assert.Contains("DynamiteCountDown: 1", Do("wait 2"));
        Assert.Contains("- DynamiteWarrning", Do("wait 1"));
        Assert.False(Find("GasCheckAlert").activeSelf);
        // After a further 55 seconds the gas-check alert button appears showing 3, and switching
        // to the gas-check role with Alpha3 changes both its label and the alert text.
        Assert.Contains("GasCheckAlertButton: 3", Do("wait 55"));
        Assert.Contains("GasCheckAlertButton: Е", Do("key Alpha3"));
        Assert.Contains("рутинната си проверка", Get<Text>("GasCheckAlertText").text);
    }

    [Fact]
    public void TutorialZonesOpenAndCloseAndStepsFollowEachOther()
    {
        Start();
        Assert.Contains("TutorialsText: Вземи кирката", Do("go TutorialZone"));
        Assert.Equal("TutorialPicture", Get<Image>("TutorialsImg").sprite.name);
        Do("go Bell");
        Assert.False(Find("Tutorials").activeSelf);
        // Calls the manager directly with step 1, outside any zone, to check that a step change
        // swaps Tutorial0 for Tutorial1.
        Object.FindObjectOfType<TutorialsManager>().UpdateTutorials(1);
        Assert.False(Find("Tutorial0").activeSelf);
        Assert.True(Find("Tutorial1").activeSelf);
    }

    [Fact]
    public void InformationOpensWithIAndItsClosingBringsTheTutorialBack()
    {
        Start();
        Do("go InfoBoard");
        Assert.True(Find("PopUpInfo").activeSelf && Find("Tutorials").activeSelf);
        string info = Do("key I");
        Assert.Contains("InformationName: Газомер", info);
        Assert.Equal("GasMeterPicture", Get<Image>("InformationImage").sprite.name);
        Assert.True(Paused());
        Assert.False(Find("Tutorials").activeSelf);
        Do("click UI HideInformation");
        Assert.False(Paused() || Find("InformationText").activeSelf);
        Assert.True(Find("Tutorials").activeSelf);
        Do("go Bell");
        Assert.False(Find("PopUpInfo").activeSelf);
    }

    [Fact]
    public void AnyRoleRingsTheBellButOnlyTheMechanicTakesTheLift()
    {
        Start();
        Assert.Contains("InfoText: за да биеш звънеца", Do("key Alpha3", "go Bell"));
        Assert.Contains("sound: BellSound", Do("key E"));
        // The worker role at the lift gets no lift prompt and E loads nothing; the mechanic role
        // gets the prompt and E loads Intro.
        string refused = Do("key Alpha1", "go Lift", "key E");
        Assert.DoesNotContain("лифта", refused);
        Assert.DoesNotContain("-- Intro", refused);
        Assert.Contains("InfoText: за да използваш лифта", Do("key Alpha2", "go Lift"));
        Assert.Contains("-- Intro", Do("key E"));
    }

    [Fact]
    public void OptionsWriteDefaultsFirstAndAreSavedAndShownAgain()
    {
        // Clearing PlayerPrefs first makes the main menu write its defaults: sound and tutorial
        // on, volume 0.75.
        PlayerPrefs.DeleteAll();
        Start("MainMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("HasSound"));
        Assert.Equal(1, PlayerPrefs.GetInt("HasTutorial"));
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("Volume"));
        // Quality is checked both in PlayerPrefs and in QualitySettings, so the saved and the
        // applied level are each covered.
        Do("set SoundToggle off", "set Volume 0.3", "set TutorialToggle off", "click Options SetQuality 2");
        Assert.False(Get<AudioSource>("Music").enabled);
        Assert.Equal(0.3f, Get<AudioSource>("Music").volume);
        Assert.Equal(0, PlayerPrefs.GetInt("HasSound") + PlayerPrefs.GetInt("HasTutorial"));
        Assert.Equal(2, PlayerPrefs.GetInt("QualityLevel"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // Reloading the menu must read the saved values back into the toggles and the slider.
        string again = Do("load MainMenu");
        Assert.Contains("SoundToggle: off", again);
        Assert.Contains("TutorialToggle: off", again);
        Assert.Contains("Volume: 0.3", again);
    }

    [Fact]
    public void TheGameAppliesTheSavedSoundAndVolume()
    {
        PlayerPrefs.SetFloat("Volume", 0.4f);
        Start();
        Assert.True(Get<AudioSource>("BackgroundSound").enabled);
        Assert.Equal(0.4f, Get<AudioSource>("BackgroundSound").volume);
        // The wind is expected at 0.06, which is 0.15 of the saved 0.4, compared to four decimal
        // places.
        Assert.Equal(0.06f, Get<AudioSource>("WindSound").volume, 4);
        PlayerPrefs.SetInt("HasSound", 0);
        // The second Start keeps the PlayerPrefs set before it, so HasSound 0 must leave every
        // found audio source disabled.
        Start();
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.enabled);
    }

    [Fact]
    public void TheLoadingScreenShowsATipThenLoadsTheMine()
    {
        string screen = Start("Loading");
        // The pattern needs the Loading header, then a TipText line of at least one character,
        // then any lines, then the Intro header.
        Assert.Matches("-- Loading\nTipText: .+\n(.*\n)*-- Intro", screen);
        Assert.Equal("Intro", Engine.sceneName);
    }
}
